/*
 * Declares the controls of seven numbered schedule rows (0 through 6) and a save button. Each row
 * has start and end day pickers, start and end time pickers and an enable switch. The fields have
 * no initializers, so each stays null until something assigns it.
 */
using Patriot.UI;
using Xamarin.Forms;

namespace Patriot.Views
{
    public partial class VirtualGarageSettingsPage : ExtendedContentPage, IShellBusyPage
    {
        /// <summary>
        /// Row 0 controls. Every later group repeats this order with the next suffix: start day,
        /// start time, end day, end time, then the enable switch.
        /// </summary>
        private Picker DayPickerStart0;
        private CustomTimePicker TimePickerStart0;
        private Picker DayPickerEnd0;
        private CustomTimePicker TimePickerEnd0;
        private Switch EnableSwitch0;

        private Picker DayPickerStart1;
        private CustomTimePicker TimePickerStart1;
        private Picker DayPickerEnd1;
        private CustomTimePicker TimePickerEnd1;
        private Switch EnableSwitch1;

        private Picker DayPickerStart2;
        private CustomTimePicker TimePickerStart2;
        private Picker DayPickerEnd2;
        private CustomTimePicker TimePickerEnd2;
        private Switch EnableSwitch2;

        private Picker DayPickerStart3;
        private CustomTimePicker TimePickerStart3;
        private Picker DayPickerEnd3;
        private CustomTimePicker TimePickerEnd3;
        private Switch EnableSwitch3;

        private Picker DayPickerStart4;
        private CustomTimePicker TimePickerStart4;
        private Picker DayPickerEnd4;
        private CustomTimePicker TimePickerEnd4;
        private Switch EnableSwitch4;

        private Picker DayPickerStart5;
        private CustomTimePicker TimePickerStart5;
        private Picker DayPickerEnd5;
        private CustomTimePicker TimePickerEnd5;
        private Switch EnableSwitch5;

        private Picker DayPickerStart6;
        private CustomTimePicker TimePickerStart6;
        private Picker DayPickerEnd6;
        private CustomTimePicker TimePickerEnd6;
        private Switch EnableSwitch6;

        /// <summary>
        /// Stays null until it is assigned, like the row controls above.
        /// </summary>
        private Button SaveButton;
    }
}

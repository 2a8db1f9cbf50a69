/*
 * Groups the five input controls of one virtual garage slot and moves focus through them in a
 * fixed order: switch, start day, start time, end day, end time. Reset puts the cursor on the
 * switch and each MoveToNext advances it one step.
 */
using Xamarin.Forms;

namespace Patriot.Models.UI
{
    public class VirtualGarageGroup
    {
        public Switch EnableSwitch { get; set; }
        public Picker DayPickerStart { get; set; }
        public TimePicker TimePickerStart { get; set; }
        public Picker DayPickerEnd { get; set; }
        public TimePicker TimePickerEnd { get; set; }
        public View Current { get; set; }

        public void Reset()
        {
            Current = EnableSwitch;
        }

        /// <summary>
        /// Advances only when selected is the current control; otherwise Current is cleared and,
        /// with all five controls set, null is returned. After TimePickerEnd the walk ends with
        /// null.
        /// </summary>
        public View MoveToNext(View selected)
        {
            if (Current != selected)
            {
                Current = null;
            }

            if (Current == EnableSwitch)
            {
                Current = DayPickerStart;
            }
            else if (Current == DayPickerStart)
            {
                Current = TimePickerStart;
            }
            else if (Current == TimePickerStart)
            {
                Current = DayPickerEnd;
            }
            else if (Current == DayPickerEnd)
            {
                Current = TimePickerEnd;
            }
            else if (Current == TimePickerEnd)
            {
                Current = null;
            }
            Current?.Focus();
            return Current;
        }
    }
}

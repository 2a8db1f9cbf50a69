/*
 * Holds one bindable garage window: a start and end day label with a time of day for each, plus an
 * Enabled flag. It is built either empty and disabled, or from two server timestamps decoded by
 * TimeHelper. GetStartTimestamp and GetEndTimeStamp turn it back into server values by adding
 * TimeHelper's day offset to the time, adjusting for daylight saving and converting seconds to
 * minutes. Every property setter raises PropertyChanged, even when the value is unchanged.
 */
using Patriot.Helpers;
using Patriot.Resources;
using System;
using System.ComponentModel;
using Xamarin.Forms.Internals;

namespace Patriot.Models.UI
{
    public class GarageItem : INotifyPropertyChanged
    {
        #region Properties

        private string _dayStart = null;

        public string DayStart
        {
            get { return _dayStart; }
            set { _dayStart = value; RaisePropertyChanged("DayStart"); }
        }

        private TimeSpan _timeStart = default(TimeSpan);

        public TimeSpan TimeStart
        {
            get { return _timeStart; }
            set { _timeStart = value; RaisePropertyChanged("TimeStart"); }
        }

        private string _dayEnd = null;

        public string DayEnd
        {
            get { return _dayEnd; }
            set { _dayEnd = value; RaisePropertyChanged("DayEnd"); }
        }

        private TimeSpan _timeEnd = default(TimeSpan);

        public TimeSpan TimeEnd
        {
            get { return _timeEnd; }
            set { _timeEnd = value; RaisePropertyChanged("TimeEnd"); }
        }

        private bool _enabled = false;

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; RaisePropertyChanged("Enabled"); }
        }

        #endregion Properties

        /// <summary>
        /// Default slot: disabled, both days set to the short Monday label and both times zero.
        /// </summary>
        public GarageItem()
        {
            Enabled = false;
            DayStart = Strings.DayShortMonday;
            TimeStart = new TimeSpan(0);
            DayEnd = Strings.DayShortMonday;
            TimeEnd = new TimeSpan(0);
        }

        /// <summary>
        /// Any item built from server values starts enabled, so GarageSettings counts it as active
        /// and GetRequest sends it back.
        /// </summary>
        public GarageItem(long start, long end)
        {
            Enabled = true;
            DayStart = TimeHelper.GetDayFromTimestamp(start);
            TimeStart = TimeHelper.GetTimeFromTimestamp(start);
            DayEnd = TimeHelper.GetDayFromTimestamp(end);
            TimeEnd = TimeHelper.GetTimeFromTimestamp(end);
        }

        /// <summary>
        /// Adds TimeHelper's offset for the day to the time of day in seconds. It subtracts one
        /// hour when the device's local zone is in daylight saving at the current moment, not at
        /// the stored one. Example: a day offset of 86400 and 08:30 (30600 s) give 117000, or
        /// 113400 during daylight saving.
        /// </summary>
        private long GetGarageTime(string day, TimeSpan time)
        {
            var fullDayInSeconds = TimeHelper.GetTimeFromDay(day);
            var hoursMinutesInSeconds = (long)time.TotalSeconds;

            if (TimeZoneInfo.Local.IsDaylightSavingTime(DateTimeOffset.Now)) // daylight saving
            {
                fullDayInSeconds -= 3600;
            }

            return fullDayInSeconds + hoursMinutesInSeconds;
        }

        private long GetTimestamp(string day, TimeSpan time)
        {
            return TimeHelper.GetTimeFromDay(day) + (long)time.TotalSeconds + Constants.TimeConstants.DefaultTime - (long)DateTimeOffset.Now.Offset.TotalSeconds;
        }

        private long ConvertToApiTime(long time)
        {
            // Integer division truncates leftover seconds: 117000 becomes 1950, and 119 becomes 1.
            time /= 60;
            return time;
        }

        public long GetStartTimestamp()
        {
            // A disabled item reports 0 instead of its stored day and time; GetEndTimeStamp does
            // the same.
            if (Enabled == false)
            {
                return 0;
            }

            var time = GetGarageTime(DayStart, TimeStart);
            return ConvertToApiTime(time);
        }

        public long GetEndTimeStamp()
        {
            if (Enabled == false)
            {
                return 0;
            }

            var time = GetGarageTime(DayEnd, TimeEnd);
            return ConvertToApiTime(time);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

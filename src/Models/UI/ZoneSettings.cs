/*
 * Holds one zone's bindable settings: direction, center, radius and repeat, plus a combined
 * summary. The direction is stored as a code and the repeat as an int, and each can be set either
 * as the number or as its display text. Because FunctionString is built from both, every change to
 * direction or repeat also raises it. The direction setters and RepeatString raise only on an
 * actual change, while Repeat, Latitude, Longitude and Radius raise on every assignment.
 */
using Patriot.Helpers;
using Patriot.Resources;
using System.ComponentModel;

namespace Patriot.Models.UI
{
    public class ZoneSettings : INotifyPropertyChanged
    {
        private int _inOut;
        public int InOut
        {
            get
            {
                return _inOut;
            }
            set
            {
                // Also raises for InOutString, since that text is computed from _inOut.
                if (_inOut != value)
                {
                    _inOut = value;
                    RaisePropertyChanged("InOut");
                    RaisePropertyChanged("InOutString");
                    RaisePropertyChanged("FunctionString");
                }
            }
        }

        public string InOutString
        {
            get
            {
                return ConvertTypeToString(_inOut);
            }
            set
            {
                // Text is matched against the Strings values, so the off text and any unknown text
                // both become 0.
                int newValue = ConvertStringToType(value);
                if (_inOut != newValue)
                {
                    _inOut = newValue;
                    RaisePropertyChanged("InOut");
                    RaisePropertyChanged("InOutString");
                    RaisePropertyChanged("FunctionString");
                }
            }
        }

        private double _latitude;
        public double Latitude
        {
            get
            {
                return _latitude;
            }
            set
            {
                _latitude = value;
                RaisePropertyChanged("Latitude");
            }
        }

        private double _longitude;
        public double Longitude
        {
            get
            {
                return _longitude;
            }
            set
            {
                _longitude = value;
                RaisePropertyChanged("Longitude");
            }
        }

        private int _radius;
        public int Radius
        {
            get
            {
                return _radius;
            }
            set
            {
                _radius = value;
                RaisePropertyChanged("Radius");
            }
        }

        private int _repeat;
        public int Repeat
        {
            get
            {
                return _repeat;
            }
            set
            {
                _repeat = value;
                RaisePropertyChanged("Repeat");
                RaisePropertyChanged("RepeatString");
                RaisePropertyChanged("FunctionString");
            }
        }

        public string RepeatString
        {
            get
            {
                return StringHelper.GetRepeatString(_repeat);
            }
            set
            {
                // A null result from GetRepeatInt becomes 0 through GetValueOrDefault, which
                // FunctionString then shows as off.
                int newValue = StringHelper.GetRepeatInt(value).GetValueOrDefault();
                if (_repeat != newValue)
                {
                    _repeat = newValue;
                    RaisePropertyChanged("Repeat");
                    RaisePropertyChanged("RepeatString");
                    RaisePropertyChanged("FunctionString");
                }
            }
        }

        public string FunctionString
        {
            get
            {
                return AssembleFunctionString();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Any code other than 1 or 2, such as 0 or 3, shows as off.
        /// </summary>
        public string ConvertTypeToString(int input)
        {
            // 1 - vstup
            // 2 - vystup

            if (input == 1)
            {
                return Strings.ZoneEntry;
            }
            else if (input == 2)
            {
                return Strings.ZoneExit;
            }

            return Strings.Off;
        }

        /// <summary>
        /// Comparison is exact against the Strings values, so any other text, null included, maps
        /// to 0.
        /// </summary>
        public int ConvertStringToType(string input)
        {
            if (input == Strings.ZoneEntry)
            {
                return 1;
            }
            else if (input == Strings.ZoneExit)
            {
                return 2;
            }

            return 0;
        }

        /// <summary>
        /// Off when either part is 0; otherwise both display texts joined by a comma, e.g. InOut 1
        /// gives the entry text, ", " and the repeat text.
        /// </summary>
        private string AssembleFunctionString()
        {
            if (InOut == 0 || Repeat == 0)
            {
                return Strings.Off;
            }

            return InOutString + ", " + RepeatString;
        }
    }
}

/*
 * Holds a unit's editable settings as bindable properties. Every setter stores the new value and
 * then raises PropertyChanged with the property's name, even when the value did not change, so
 * handlers always read the new value and every assignment refreshes bindings. The names are string
 * literals, so renaming a property without changing its string would leave its bindings stale.
 */
using System.ComponentModel;

namespace Patriot.Models.UI
{
    public class Settings : INotifyPropertyChanged
    {
        private long _unitId;
        /// <summary>
        /// A long that is never null; it reads 0 until assigned.
        /// </summary>
        public long UnitId
        {
            get
            {
                return _unitId;
            }
            set
            {
                _unitId = value;
                RaisePropertyChanged("UnitId");
            }
        }

        /// <summary>
        /// UnitPin and the other string properties start as null.
        /// </summary>
        private string _unitPin;
        public string UnitPin
        {
            get
            {
                return _unitPin;
            }
            set
            {
                _unitPin = value;
                RaisePropertyChanged("UnitPin");
            }
        }

        /// <summary>
        /// A string here, while UnitRequest holds a UnitType enum for the same setting.
        /// </summary>
        private string _unitType;
        public string UnitType
        {
            get
            {
                return _unitType;
            }
            set
            {
                _unitType = value;
                RaisePropertyChanged("UnitType");
            }
        }

        private string _unitUID;
        public string UnitUID
        {
            get
            {
                return _unitUID;
            }
            set
            {
                _unitUID = value;
                RaisePropertyChanged("UnitUID");
            }
        }

        /// <summary>
        /// ServiceMode, AlarmTransfer, Outbys15, AlarmImmunity and LevelThreshold are bools here,
        /// while UnitRequest carries the same-named values as ints, so copying between the two
        /// needs a conversion.
        /// </summary>
        private bool _serviceMode;
        public bool ServiceMode
        {
            get
            {
                return _serviceMode;
            }
            set
            {
                _serviceMode = value;
                RaisePropertyChanged("ServiceMode");
            }
        }

        private string _unitTitle;
        public string UnitTitle
        {
            get
            {
                return _unitTitle;
            }
            set
            {
                _unitTitle = value;
                RaisePropertyChanged("UnitTitle");
            }
        }

        private string _carType;
        public string CarType
        {
            get
            {
                return _carType;
            }
            set
            {
                _carType = value;
                RaisePropertyChanged("CarType");
            }
        }

        private string _vin;
        public string Vin
        {
            get
            {
                return _vin;
            }
            set
            {
                _vin = value;
                RaisePropertyChanged("Vin");
            }
        }

        private string _plateNumber;
        public string PlateNumber
        {
            get
            {
                return _plateNumber;
            }
            set
            {
                _plateNumber = value;
                RaisePropertyChanged("PlateNumber");
            }
        }

        /// <summary>
        /// Out1Timer is an int both here and in UnitRequest.
        /// </summary>
        private int _out1Timer;
        public int Out1Timer
        {
            get
            {
                return _out1Timer;
            }
            set
            {
                _out1Timer = value;
                RaisePropertyChanged("Out1Timer");
            }
        }

        private bool _alarmTransfer;
        public bool AlarmTransfer
        {
            get
            {
                return _alarmTransfer;
            }
            set
            {
                _alarmTransfer = value;
                RaisePropertyChanged("AlarmTransfer");
            }
        }

        private bool _outbys15;
        public bool Outbys15
        {
            get
            {
                return _outbys15;
            }
            set
            {
                _outbys15 = value;
                RaisePropertyChanged("Outbys15");
            }
        }

        private bool _alarmImmunity;
        public bool AlarmImmunity
        {
            get
            {
                return _alarmImmunity;
            }
            set
            {
                _alarmImmunity = value;
                RaisePropertyChanged("AlarmImmunity");
            }
        }

        private bool _levelThreshold;
        public bool LevelThreshold
        {
            get
            {
                return _levelThreshold;
            }
            set
            {
                _levelThreshold = value;
                RaisePropertyChanged("LevelThreshold");
            }
        }

        /// <summary>
        /// Null is a legal state here and raises the same notification as any number.
        /// </summary>
        private int? _speedLimit;
        public int? SpeedLimit
        {
            get
            {
                return _speedLimit;
            }
            set
            {
                _speedLimit = value;
                RaisePropertyChanged("SpeedLimit");
            }
        }

        /// <summary>
        /// Stays default(DateTime) until assigned; UnitRequest carries the STK date as a nullable
        /// long instead.
        /// </summary>
        private System.DateTime _stk;
        public System.DateTime STK
        {
            get
            {
                return _stk;
            }
            set
            {
                _stk = value;
                RaisePropertyChanged("STK");
            }
        }

        /// <summary>
        /// Starts at default(DateTime), like STK.
        /// </summary>
        private System.DateTime _license;
        public System.DateTime License
        {
            get
            {
                return _license;
            }
            set
            {
                _license = value;
                RaisePropertyChanged("License");
            }
        }

        /// <summary>
        /// Raised synchronously on whichever thread runs the setter, with this instance as sender.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so outside code can raise a notification for any name; the null-conditional call
        /// makes it do nothing while no handler is subscribed.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

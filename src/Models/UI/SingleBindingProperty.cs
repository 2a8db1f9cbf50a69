/*
 * Wraps one value of type T so it can be bound and observed on its own. Each assignment raises
 * PropertyChanged for "Value", also when the same value is set again.
 */
using System.ComponentModel;

namespace Patriot.Models.UI
{
    public class SingleBindingProperty<T> : INotifyPropertyChanged
    {
        private T _value;

        public T Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                RaisePropertyChanged("Value");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

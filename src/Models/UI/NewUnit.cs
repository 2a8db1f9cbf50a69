/*
 * Bindable form model for adding a unit: the UUID and PIN the user enters, each raising
 * PropertyChanged when set.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace Patriot.Models.UI
{
    public class NewUnit : INotifyPropertyChanged
    {
        #region Properties

        private string _uuid = null;

        public string Uuid
        {
            get { return _uuid; }
            set { _uuid = value; RaisePropertyChanged("Uuid"); }
        }

        private string _pin = null;

        public string Pin
        {
            get { return _pin; }
            set { _pin = value; RaisePropertyChanged("Pin"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Properties

        /// <summary>
        /// Pin starts with a fixed six-digit value, while Uuid stays null until it is set.
        /// </summary>
        public NewUnit()
        {
            Pin = "111111";
        }
    }
}

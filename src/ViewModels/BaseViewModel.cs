// ReSharper disable once CheckNamespace
namespace Patriot.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using Patriot.Models;
    using Patriot.ResultHelpers;
    using Patriot.Services;
    using Xamarin.Forms;

    /// <summary>
    /// Base class for the view models. It provides IsBusy, Title and UnitName with change
    /// notification, and shared Shell navigation commands.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        #region Constructors

        public BaseViewModel()
        {
            // The commands are created once, in the constructor, so every derived view model gets
            // home, map and back navigation without wiring them itself.
            HomeCommand = new Command(async () => await GoHome());
            MapCommand = new Command(async () => await OpenMap());
            GoBackCommand = new Command(async () => await GoBack());
        }
        #endregion Constructors

        #region Public properties

        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }
        #endregion Public properties

        #region Protected methods

        /// <summary>
        /// Returns false and raises nothing when the new value equals the stored one by the type's
        /// default equality. Otherwise it stores the value, runs onChanged before PropertyChanged,
        /// and returns true. CallerMemberName fills propertyName with the calling property's name.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName] string propertyName = "",
            Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        #endregion Protected methods

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        string _unitName;

        /// <summary>
        /// Unlike IsBusy and Title, this setter raises PropertyChanged on every assignment, even
        /// when the value is the same.
        /// </summary>
        public string UnitName
        {
            get
            {
                return _unitName;
            }
            set
            {
                _unitName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Pages pushed onto the stack are popped without animation first, so none remain above the
        /// root when the absolute route switches.
        /// </summary>
        protected async Task GoHome()
        {
            await Shell.Current.Navigation.PopToRootAsync(false);
            await Shell.Current.GoToAsync("//home");
        }
        protected async Task OpenMap()
        {
            await Shell.Current.Navigation.PopToRootAsync(false);
            await Shell.Current.GoToAsync("//map");
        }
        protected async Task GoBack()
        {
            // In Shell routing, ".." means one page back.
            await Shell.Current.GoToAsync("..");
        }

        #endregion

        #region Commands

        public Command HomeCommand { get; set; }

        public Command MapCommand { get; set; }

        public Command GoBackCommand { get; set; }

        #endregion

        bool isBusy = false;
        string title = string.Empty;
    }
}

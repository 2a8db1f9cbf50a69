/*
 * Shows a status screen whose state lives in a view model resolved from the app container. The
 * page hands it a refresh icon and action, forwards lifecycle events to it, and routes button taps
 * to locating or to the timeline.
 */
using System;
using Patriot.Containers;
using Patriot.UI;
using Patriot.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StatusPage : ContentPage, IBackablePage, IShellBusyPage
	{
    StatusViewModel _viewModel;

    /// <summary>
    /// Holds no state of its own; reads and writes go straight to the view model's IsBusy.
    /// </summary>
    public bool ShellIsBusy
    {
      get
      {
        return this._viewModel.IsBusy;
      }
      set
      {
        this._viewModel.IsBusy = value;
      }
    }

    public StatusPage()
		{
			InitializeComponent();
      // One instance serves as both the bindings' source and the field, so code and XAML share
      // state.
      this.BindingContext = this._viewModel = AppContainer.Resolve<StatusViewModel>();
      this._viewModel.RefreshIcon = LocateIcon;
      this._viewModel.RefreshAction = () => 
      {
        _viewModel.LoadDataCommand.Execute(true);
      };
		}

    void LocateButton_Clicked(object sender, EventArgs e)
    {
      Vibration.Vibrate();
      _viewModel.Locate();
    }

    async void HistoryButton_Clicked(object sender, EventArgs e)
    {
      // We do a run back back to the root as the homepage after navigating to history page
      await Shell.Current.GoToAsync("//timeline");
    }

    protected override void OnAppearing()
    {
      base.OnAppearing();
      this._viewModel.OnAppearing();
      // Data is initialised before the periodic refresh is started.
      this._viewModel.InitDataCommand.Execute(null);
      this._viewModel.InitRefreshPeriodically();
    }

    protected override void OnDisappearing()
    {
      base.OnDisappearing();
      this._viewModel.OnDisappearing();
    }
	}
}

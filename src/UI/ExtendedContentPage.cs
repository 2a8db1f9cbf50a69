/*
 * Base page that resolves the vehicle repository from the app container and takes the current
 * unit's title once, at construction. It offers commands and a handler for Shell navigation home
 * or back.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Patriot.Services;
using Patriot.Containers;
using Autofac;

namespace Patriot.UI
{
	public class ExtendedContentPage : ContentPage
	{
		protected VehicleRepository _vehicleRepository;

		public string UnitName { get; set; }
		public Command HomeCommand { get; set; }
		public Command GoBackCommand { get; set; }

		public ExtendedContentPage()
		{
			_vehicleRepository = AppContainer.Resolve<VehicleRepository>();

			// Read only here, so UnitName does not follow later changes of the current unit.
			UnitName = _vehicleRepository.CurrentUnit?.Title;

			HomeCommand = new Command(async () => { await GoHome(); });
			GoBackCommand = new Command(async () => { await GoBack(); });
		}

		protected async Task GoHome()
		{
			await Shell.Current.GoToAsync("//home");
		}

		protected async void OnBackTapped(object sender, EventArgs e)
		{
			await Shell.Current.Navigation.PopAsync();
		}


		protected async Task GoBack()
		{
			await Shell.Current.GoToAsync("..");
		}
	}
}

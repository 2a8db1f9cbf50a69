using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Patriot
{
    public partial class App : Application
    {
        public App()
        {
            // Loads App.xaml resources; pages using these StaticResource keys need this first.
            InitializeComponent();
        }
    }
}

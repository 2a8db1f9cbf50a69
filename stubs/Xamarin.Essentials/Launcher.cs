// Stand-in for Xamarin.Essentials' launcher: writes the address that would be opened to standard
// output.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine("phone: open " + uri);
            return Task.CompletedTask;
        }
    }
}

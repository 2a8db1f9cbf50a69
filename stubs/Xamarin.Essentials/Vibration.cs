// Stand-in for Xamarin.Essentials' vibration: writes "phone: vibrate" to standard output.
using System;

namespace Xamarin.Essentials
{
    public static class Vibration
    {
        public static void Vibrate()
        {
            Console.WriteLine("phone: vibrate");
        }
    }
}

// Stand-in for Xamarin.Essentials' phone dialer: writes the number that would be dialled to standard
// output.
using System;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            Console.WriteLine("phone: dial " + number);
        }
    }
}

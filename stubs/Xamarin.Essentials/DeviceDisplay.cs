// Stand-in for Xamarin.Essentials' device display: a typical phone screen, 1080 x 2340 pixels at
// density 2.75.
namespace Xamarin.Essentials
{
    public class DisplayInfo
    {
        internal DisplayInfo(double width, double density)
        {
            Width = width;
            Density = density;
        }

        /// <summary>
        /// Width in pixels.
        /// </summary>
        public double Width { get; }

        /// <summary>
        /// Pixels per device-independent unit.
        /// </summary>
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo { get; } = new DisplayInfo(1080, 2.75);
    }
}

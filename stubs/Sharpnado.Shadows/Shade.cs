// Stand-in for Sharpnado.Shadows' shade: the description of one shadow (offset, opacity,
// colour and blur).
using Xamarin.Forms;

namespace Sharpnado.Shades
{
    public class Shade
    {
        public Point Offset { get; set; }

        public double Opacity { get; set; }

        public Color Color { get; set; }

        public double BlurRadius { get; set; }
    }
}

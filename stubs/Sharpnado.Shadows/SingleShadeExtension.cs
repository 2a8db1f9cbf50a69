// Stand-in for Sharpnado.Shadows' single-shade markup extension: turns one shade written in
// XAML, as {sh:SingleShade ...} or <sh:SingleShade ... />, into the list a Shadows expects.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sharpnado.Shades
{
    public class SingleShadeExtension : IMarkupExtension<ReadOnlyCollection<Shade>>
    {
        public Point Offset { get; set; }

        public double Opacity { get; set; }

        public Color Color { get; set; }

        public double BlurRadius { get; set; }

        public ReadOnlyCollection<Shade> ProvideValue(IServiceProvider serviceProvider)
        {
            var shade = new Shade
            {
                Offset = Offset,
                Opacity = Opacity,
                Color = Color,
                BlurRadius = BlurRadius
            };

            return new ReadOnlyCollection<Shade>(new List<Shade> { shade });
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}

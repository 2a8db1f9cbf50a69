// Stand-in for Xamarin.Forms.Maps' map span: a region given by its centre and its height and
// width in degrees. FromCenterAndRadius and Radius use the same conversion, so a span made from
// a radius reports that radius back.
using System;

namespace Xamarin.Forms.Maps
{
    public class MapSpan
    {
        // Length of one degree of latitude (one degree of arc on a 6371 km earth). A degree of
        // longitude is this times the cosine of the latitude.
        const double MetersPerDegree = 6371000 * Math.PI / 180;

        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = latitudeDegrees;
            LongitudeDegrees = longitudeDegrees;
        }

        public Position Center { get; }

        public double LatitudeDegrees { get; }

        public double LongitudeDegrees { get; }

        // Half the shorter side of the region, from the centre to the nearest edge. It is rounded
        // to the micrometre, so the tiny error of converting to degrees and back does not show:
        // a span made from a 600 m radius reports exactly 600 m.
        public Distance Radius
        {
            get
            {
                double height = LatitudeDegrees * MetersPerDegree;
                double width = LongitudeDegrees * MetersPerDegree * Math.Cos(ToRadians(Center.Latitude));
                return new Distance(Math.Round(Math.Min(height, width) / 2, 6));
            }
        }

        // A square region reaching the given distance from the centre to each edge.
        public static MapSpan FromCenterAndRadius(Position center, Distance radius)
        {
            double latitudeDegrees = 2 * radius.Meters / MetersPerDegree;
            double longitudeDegrees = 2 * radius.Meters / (MetersPerDegree * Math.Cos(ToRadians(center.Latitude)));
            return new MapSpan(center, latitudeDegrees, longitudeDegrees);
        }

        static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}

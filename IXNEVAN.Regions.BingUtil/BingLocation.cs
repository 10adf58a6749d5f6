using System;
using System.Globalization;

namespace IXNEVAN.Regions.BingUtil
{
    /// <summary>
    /// Container object for location information
    /// </summary>
    public class BingLocation
    {        
        public string Name { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string FormattedAddress { get; set; }
        public string PostalCode { get; set; }

        public BingLocation()
        {

        }

        /// <summary>
        /// Initialize class with location data
        /// </summary>
        /// <param name="_name">Locatin name to be displayed</param>
        /// <param name="_lat">Latitude</param>
        /// <param name="_lon">Longitude</param>
        public BingLocation(string _name, double _lat, double _lon)
        {
            this.Name = _name;
            this.Latitude = _lat;
            this.Longitude = _lon;
        }

        /// <summary>
        /// Overrides the ToString to show location on map (Lon, Lat)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            Console.WriteLine(Name + ": (Lon " + Longitude + ": Lat " + Latitude + ")");
            // Invariant culture keeps the decimal point as "." whatever the thread culture, and
            // "%2c" is an escaped comma. Longitude comes first, so 4.5 and 51.2 give "4.5%2c51.2".
            return string.Format(CultureInfo.InvariantCulture, "{0}%2c{1}", Longitude, Latitude);
        }        

    }
}

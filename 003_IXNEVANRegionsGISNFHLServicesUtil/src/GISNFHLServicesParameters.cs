using System.Collections.Generic;
using System.Linq;

namespace IXNEVAN.Regions.GIS.NFHLServicesUtil
{
    /// <summary>
    /// '&amp;'-separated key=value request parameters, kept in order
    /// </summary>
    public class GISNFHLServicesParameters
    {
        private IDictionary<string, string> parameters = new Dictionary<string, string>();

        public GISNFHLServicesParameters(string _entries)
        {
            foreach (var str in (_entries ?? "").Split(new char[] { '&' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                // Only the first '=' splits; a repeated key keeps its last value.
                var keyvalue = str.Split(new char[] { '=' }, 2);
                parameters[keyvalue[0]] = keyvalue.Length > 1 ? keyvalue[1] : "";
            }
        }

        public override string ToString()
        {
            // {geometry=1%2C2, f=json} becomes "geometry=1%2C2&f=json".
            return string.Join("&", parameters.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}

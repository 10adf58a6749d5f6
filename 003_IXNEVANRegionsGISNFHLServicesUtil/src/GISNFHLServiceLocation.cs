using System.Collections.Generic;

namespace IXNEVAN.Regions.GIS.NFHLServicesUtil
{
    /// <summary>
    /// Container object for the flood map panel found at a location
    /// </summary>
    public class GISNFHLServiceLocation
    {
        /// <summary>FIRM panel number (FIRM_PAN), such as "48201C0385L"</summary>
        public string FirmPanel { get; set; }
        /// <summary>Every attribute of the panel feature, as text</summary>
        public IDictionary<string, string> Attributes { get; set; }

        public GISNFHLServiceLocation()
        {
            Attributes = new Dictionary<string, string>();
        }

        public GISNFHLServiceLocation(string _firmPanel) : this()
        {
            this.FirmPanel = _firmPanel;
        }

        /// <summary>
        /// Overrides the ToString to give the panel number
        /// </summary>
        public override string ToString()
        {
            return FirmPanel ?? "";
        }
    }
}

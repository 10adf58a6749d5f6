namespace IXNEVAN.Regions.GIS.NFHLServicesUtil
{
    /// <summary>
    /// Container object for the flood map panel found at a location
    /// </summary>
    public class GISNFHLServiceLocation
    {
        /// <summary>FIRM panel number (FIRM_PAN), such as "48201C0385L"</summary>
        public string FirmPanel { get; set; }

        public GISNFHLServiceLocation(string _firmPanel)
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

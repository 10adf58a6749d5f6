using IXNEVAN.Regions.BingUtil;

namespace IXNEVAN.Regions.GIS.NFHLServicesUtil
{
    /// <summary>
    /// '&amp;'-separated key=value request parameters, split and joined as BingParameters does
    /// </summary>
    public class GISNFHLServicesParameters : BingParameters
    {
        public GISNFHLServicesParameters(string _entries)
            : base(_entries)
        {
        }
    }
}

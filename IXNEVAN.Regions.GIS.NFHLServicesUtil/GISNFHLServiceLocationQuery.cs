using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web.Script.Serialization;

namespace IXNEVAN.Regions.GIS.NFHLServicesUtil
{
    /// <summary>
    /// Point query against the flood map panel layer of the NFHL ArcGIS REST service
    /// </summary>
    public class GISNFHLServiceLocationQuery
    {
        public const string Options = "f=json&returnGeometry=false&spatialRel=esriSpatialRelIntersects&geometryType=esriGeometryPoint&inSR=4269&outFields=*";

        /// <summary>Layer query address ending with "?", such as ".../MapServer/3/query?"</summary>
        public string BaseURL { get; set; }
        /// <summary>Kept like BingMapBase.Key, but not sent: the service takes no key</summary>
        public string Key { get; private set; }
        public GISNFHLServicesParameters Parameters { get; private set; }
        public string Culture { get; private set; }
        public string Output { get; private set; }

        /// <summary>
        /// Initialising Ctor. Unlike BingMapBase a blank key is accepted, as none is needed.
        /// </summary>
        /// <param name="_params">Request parameters, such as "geometry=-95.36%2C29.76"</param>
        public GISNFHLServiceLocationQuery(string _key, GISNFHLServicesParameters _params, string _culture = "nb-EN", string _output = "xml")
        {
            Key = _key;
            Parameters = _params;
            Culture = _culture;
            Output = _output;
        }

        /// <summary>
        /// BaseURL, the parameters, then the options. Culture and Output are not sent either: the
        /// answer is always JSON.
        /// </summary>
        public string URL
        {
            get { return BaseURL + Parameters + "&" + Options; }
        }

        /// <summary>
        /// Performs the query. An HTTP error or an error answer throws.
        /// </summary>
        /// <returns>The first panel holding the point, or null when none does</returns>
        public GISNFHLServiceLocation Execute()
        {
            string responseJSON;
            HttpWebRequest webRequest = WebRequest.Create(URL) as HttpWebRequest;
            using (WebResponse webResponse = webRequest.GetResponse())
            using (StreamReader reader = new StreamReader(webResponse.GetResponseStream()))
            {
                responseJSON = reader.ReadToEnd();
            }

            // Objects come back as Dictionary<string, object>, arrays as object[].
            var result = new JavaScriptSerializer().DeserializeObject(responseJSON) as Dictionary<string, object>;
            if (result == null || result.ContainsKey("error"))
            {
                throw new Exception("GISNFHLServiceLocationQuery: '" + responseJSON + "'. Query = '" + this.URL + "'");
            }

            object features;
            result.TryGetValue("features", out features);
            foreach (var feature in features as object[] ?? new object[0])
            {
                var f = feature as Dictionary<string, object>;
                var attributes = f != null && f.ContainsKey("attributes") ? f["attributes"] as Dictionary<string, object> : null;
                if (attributes == null || !attributes.ContainsKey("FIRM_PAN"))
                {
                    continue;
                }
                return new GISNFHLServiceLocation(Convert.ToString(attributes["FIRM_PAN"]));
            }
            return null;
        }
    }
}

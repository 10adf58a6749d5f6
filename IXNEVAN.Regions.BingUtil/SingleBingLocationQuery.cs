/*
 * Geocodes a query through a Locations REST endpoint and reduces the XML reply to at most one
 * location. SingleBingLocationQuery sets the endpoint and runs the base request. It keeps and
 * optionally logs the response, then checks the status code. Finally it keeps only Location
 * elements with a Good match code and High confidence. XmlExtensions supplies the
 * namespace-prefixed descendant lookups used for every field, and BingParameters splits and
 * rebuilds the "key=value&key=value" string given to the base class.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml;
using System.IO;

namespace IXNEVAN.Regions.BingUtil
{
    public class SingleBingLocationQuery : BingMapBase
    {
        /// <summary>
        /// Assigned right after the request, before the status check, so it still holds the reply
        /// when Execute throws or returns null.
        /// </summary>
        public XmlDocument ResponseXML { get; private set; }
        
        public SingleBingLocationQuery(string _key, string _param, string _culture="nb-EN", string _output = "xml")
            : base(_key, new BingParameters(_param), _culture, _output)
        {
            BaseURL = "http://dev.virtualearth.net/REST/v1/Locations?";
        }

        public SingleBingLocationQuery(string _key, BingParameters _params, string _culture = "nb-EN", string _output = "xml")
            : base(_key, _params, _culture, _output)
        {
            BaseURL = "http://dev.virtualearth.net/REST/v1/Locations?";
        }

        /// <summary>
        /// Yields a location only when exactly one Good/High match survives; with two High matches
        /// the list count is 2 and the result is null.
        /// </summary>
        public BingLocation Execute()
        {
            List<BingLocation> bingLocationList = new List<BingLocation>();

            var result = base.Execute();
            ResponseXML = result;
            
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(result.NameTable);
            // The "rest" prefix must match the one GetTag builds into its XPath, or every lookup
            // finds nothing.
            nsmgr.AddNamespace("rest", "http://schemas.microsoft.com/search/local/ws/rest/v1");

            SaveDebugXML(result);

            var statusCode = result.GetTag(nsmgr, "StatusCode");
            if (statusCode != "200")
            {
                var description = result.GetTag(nsmgr, "StatusDescription");
                throw new Exception("BingSingleLocationQuery: '" + description + "'. Query = '" + this.URL + "'");
            }

            // Picks MatchCode children equal to Good, then parent::node() climbs back to the
            // enclosing Location element.
            var nodeList = result.SelectNodes("//rest:Location/rest:MatchCode[.='Good']/parent::node()", nsmgr);
            if (nodeList == null || nodeList.Count == 0)
            {
                return null;
            }

            // Fixing en-GB makes '.' the decimal separator, so "59.91" parses the same whatever
            // the thread culture is.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-GB");
            
            foreach (XmlNode node in nodeList)
            {
                // A missing Confidence gives null, which fails this comparison, so such nodes are
                // dropped.
                if (node.GetTag(nsmgr, "Confidence") == "High")
                {
                    var bingLocation = new BingLocation();
                    bingLocation.Name = node.GetTag(nsmgr, "Name");
                    var latitude = node.GetTag(nsmgr, "Latitude");
                    var longitude = node.GetTag(nsmgr, "Longitude");
                    double parsing;
                    // A missing or unparseable coordinate becomes 0 instead of raising an error.
                    bingLocation.Latitude = double.TryParse(latitude, System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowCurrencySymbol, culture, out parsing) ? parsing : 0;
                    bingLocation.Longitude = double.TryParse(longitude, System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowCurrencySymbol, culture, out parsing) ? parsing : 0;
                    bingLocation.FormattedAddress = node.GetTag(nsmgr, "FormattedAddress");
                    bingLocation.PostalCode = node.GetTag(nsmgr, "PostalCode");
                    bingLocationList.Add(bingLocation);
                }
            }
            return bingLocationList.Count == 1 ? bingLocationList[0] : null;
        }

        /// <summary>
        /// Writes only when LogDirectory is configured, creating the folder first; the timestamp is
        /// appended directly, so the setting needs a trailing separator to place files inside it.
        /// </summary>
        private static void SaveDebugXML(XmlDocument doc)
        {
            var directory = ConfigurationManager.AppSettings["LogDirectory"];
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            if (!(string.IsNullOrEmpty(directory) || !Directory.Exists(directory)))
            {
                var filename = directory + DateTime.Now.ToString("yyyy-MM-dd_hhmmssf") + ".xml";
                if (!File.Exists(filename))
                {
                    doc.Save(filename);
                }
            }
        }
    }

    public static class XmlExtensions
    {
        /// <summary>
        /// Returns the text of the first "rest:" descendant with that name, or null when none
        /// exists.
        /// </summary>
        public static string GetTag(this XmlDocument doc, XmlNamespaceManager nsmgr, string tag)
        {
            var searchpattern = string.Format(".//rest:{0}", tag);
            var node = doc.SelectSingleNode(searchpattern, nsmgr);
            return node != null ? node.InnerText : null;
        }

        public static string GetTag(this XmlNode node, XmlNamespaceManager nsmgr, string tag)
        {
            var searchpattern = string.Format(".//rest:{0}", tag);
            var x = node.SelectSingleNode(searchpattern, nsmgr);
            return x != null ? x.InnerText : null;
        }
    }

    public class BingParameters
    {
        private IDictionary<string, string> parameters;

        /// <summary>
        /// Each '&amp;' entry needs an '=', or keyvalue[1] throws. A repeated key makes
        /// Dictionary.Add throw, and "a=b=c" stores key a with value b.
        /// </summary>
        public BingParameters(string _entries)
        {
            var entries = _entries.Split(new char[] { '&' });

            parameters = new Dictionary<string, string>();

            for (var i = 0; i < entries.Length; i++)
            {
                var str = entries[i];
                var keyvalue = str.Split(new char[] { '=' });
                parameters.Add(keyvalue[0], keyvalue[1]);
            }
        }

        /// <summary>
        /// Joins entries in dictionary enumeration order; "a=1&amp;b=2" becomes "a=1&amp;b=2&amp;"
        /// before the final '&amp;' is trimmed.
        /// </summary>
        public override string ToString()
        {
            var result = "";
            for (int i = 0; i < parameters.Count; i++)
            {
                var kv = parameters.ElementAt(i);
                result += kv.Key + "=" + kv.Value;
                result += "&";
            }
            return result.TrimEnd(new char[] { '&' });
        }

    }

}

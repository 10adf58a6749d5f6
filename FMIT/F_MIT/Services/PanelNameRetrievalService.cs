/*
 * Looks up flood map panel data over the web. An address becomes a point through a Bing location
 * query. A latitude and longitude become a panel name through either the NFHL service query or a
 * posted ArcXML request. A panel name becomes the list of LOMC product names matched in a JSON
 * reply. URLs and keys come from settings and appSettings, read into instance and static fields.
 * Network errors end in an empty string or an empty list rather than an exception, and a wininet
 * call reports whether the machine is online.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Web;
using System.Configuration;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;


namespace F_MIT.Services
{
    using IXNEVAN.Regions.BingUtil;
    using IXNEVAN.Regions.GIS.NFHLServicesUtil;
    using F_MIT.Views;

    public class PanelNameRetrievalService
    {
        public PanelNameRetrievalService() { }
        private readonly string FemaPanelAddressFormatOld = Properties.Settings.Default.FemaPanelAddressFormat_OLD;
        private readonly string FemaPanelLongitudeLatitudeFormatOld = Properties.Settings.Default.FemaPanelLongitudeLatitudeFormat_OLD;

        /// <summary>
        /// Read once per instance when the service is constructed. FemaPanelAddressFormat is the
        /// base URL for the Bing address lookup, and FemaPanelLongitudeLatitudeFormat is the base
        /// URL for the NFHL query.
        /// </summary>
        private readonly string FemaPanelAddressFormat = Properties.Settings.Default.BingLocationQueryBaseURL;
        private readonly string FemaPanelLongitudeLatitudeFormat = Properties.Settings.Default.GISNFHLServiceLocQueryLayer0BaseURL;

        /// <summary>
        /// Static fields are set once per process from appSettings, and each query prefix gets
        /// "&amp;inclnb=1" appended.
        /// </summary>
        public static string BING_QUERY = string.Format("{0}{1}", ConfigurationManager.AppSettings["BING_QUERY"], "&inclnb=1");
        public static string GISNFHLSERVICE_QUERY = string.Format("{0}{1}", ConfigurationManager.AppSettings["GISNFHLSERVICE_QUERY"], "&inclnb=1");
        /// <summary>
        /// Shared by all instances. GetPanelNameFromLatitudeLongitude appends its output options to
        /// it on each call.
        /// </summary>
        public static StringBuilder GISNFHLSERVICE_FIRMPAN_QUERY = new StringBuilder();
        /// <summary>
        /// Uses the development key when isDEVmode is "true" in any letter case, and the production
        /// key otherwise.
        /// </summary>
        public static string BingMapsKey = ConfigurationManager.AppSettings["isDEVmode"].ToUpper() == "TRUE" ? ConfigurationManager.AppSettings["BingMapsKeyDevelopment"].ToString() : ConfigurationManager.AppSettings["BingMapsKeyProduction"].ToString();

        /// <summary>
        /// Returns true if an internet connection is present
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private extern static bool InternetGetConnectedState(ref InternetConnectionState_e lpdwFlags, int dwReserved);
        private static bool ValidateRemoteCertificate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors policyErrors)
        {
            return cert.Subject.ToUpper().Contains("msc.fema.gov");
        }
        /// <summary>
        /// Flag values can be combined with OR; for example, LAN plus configured gives 0x42.
        /// </summary>
        [Flags]
        private enum InternetConnectionState_e : int
        {
            INTERNET_CONNECTION_MODEM = 0x1,
            INTERNET_CONNECTION_LAN = 0x2,
            INTERNET_CONNECTION_PROXY = 0x4,
            INTERNET_RAS_INSTALLED = 0x10,
            INTERNET_CONNECTION_OFFLINE = 0x20,
            INTERNET_CONNECTION_CONFIGURED = 0x40,
        }
        /// <summary>
        /// Accepts a certificate only when the SSL policy check reported no errors.
        /// </summary>
        public bool MyCertValidationCb(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        /// <summary>
        /// Retrieves the LOMCs from the panel name
        /// </summary>
        /// <param name="panelName"></param>
        /// <param name="panelId"></param>
        /// <returns></returns>
        public List<string> GetLOMCsFromPanelName(string panelName, string panelId)
        {
            List<string> lomcs = new List<string>();
            // The request URL is the FemaPanelFormat setting with panelName placed into it.
            string url = string.Format(Properties.Settings.Default.FemaPanelFormat, panelName);

            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            // This setting is process-wide, so it applies to every later request, not just this one.
            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            request.KeepAlive = false;
            // Timeouts are in milliseconds, so 50000 means 50 seconds for the response, the
            // connection lease and idle time.
            request.Timeout = 50000;
            request.Proxy = WebRequest.DefaultWebProxy;
            request.UserAgent = "Mozilla/5.0";
            request.ServicePoint.ConnectionLeaseTimeout = 50000;
            request.ServicePoint.MaxIdleTime = 50000;
            request.Accept = "*/*";

            string result = string.Empty;
            try
            {
                
                using (WebResponse response = request.GetResponse())
                {
                    
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string text = reader.ReadToEnd();
                            // Matches each "c_PRODUCT_NAME":"id" pair in the JSON text, where the
                            // id is word characters and hyphens. For example,
                            // "c_PRODUCT_NAME":"12-34A" yields 12-34A.
                            Regex regex = new Regex("c_PRODUCT_NAME\":\"(?<lomc_id>[\\w-]+)\"");
                            Match lomc_match = regex.Match(text);
                            while (lomc_match.Success)
                            {
                                string lomc = lomc_match.Groups["lomc_id"].Value;
                                lomcs.Add(lomc);
                                // Resumes searching just past the previous match, so every
                                // occurrence is added in reply order, duplicates included.
                                lomc_match = regex.Match(text, lomc_match.Index + lomc_match.Length);
                            } 
                            reader.Close();
                        }
                        stream.Flush();
                        stream.Close();
                    }
                    response.Close();
                }
            }
            catch (WebException ex)
            {
                // Only web errors are caught, and their message goes to the console. Matching runs
                // only after the whole reply is read, so a failed request returns an empty list.
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // Abort runs in every case, including after a successful read.
                request.Abort();
            }
            return lomcs;
        }

        /// <summary>
        /// Retrieves the point of the provided address, longitude first, for the panel lookup
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public string GetPointFromAddress(Address address)
        {
            string QueryStreetAddress = address.StreetAddress;
            string QueryCity = address.City;
            string QueryState = address.State;
            string QueryZip = address.Zip;
            string url;
            try
            {
                // The address format receives the form-encoded street and city plus the raw state
                // and zip, and the result becomes the lookup's base URL.
                url = string.Format(FemaPanelAddressFormat,
                    HttpUtility.UrlEncode(address.StreetAddress), HttpUtility.UrlEncode(address.City),
                    address.State, address.Zip);

                string bingQuery = "query={0}%20{1}%20{2}%20{3}%20{4}&inclnb=1";
                // The query escapes the street and city, passes the state and zip as given, and
                // adds "US", joining the parts with encoded spaces. For example, "5 Oak St",
                // "Town", "IA", "50000" gives
                // query=5%20Oak%20St%20Town%20IA%2050000%20US&inclnb=1.
                string queryString = string.Format(bingQuery, Uri.EscapeDataString(QueryStreetAddress), Uri.EscapeDataString(QueryCity), QueryState.ToString(), QueryZip.ToString(), "US");
                SingleBingLocationQuery lookup = new SingleBingLocationQuery(BingMapsKey, new BingParameters(queryString), "nb-EN", "xml");
                lookup.BaseURL = url;
                BingLocation loc = lookup.Execute();
                // A lookup that finds nothing returns "0,0", while any exception returns an empty
                // string, so callers must handle these two results separately.
                return loc != null ? loc.ToString() : "0,0";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Gets the panelName for a specific latitude/longitude from the GIS NFHL service
        /// </summary>
        public string GetPanelNameFromLatitudeLongitude(Meridian latitude, Meridian longitude,bool isDecimalSearch,string latitudelongitude)
        {
            // Output options ask for a JSON reply with all attribute fields and no geometry, using
            // point intersection with input spatial reference 4269.
            string gisnfhlQueryOutput = "&f=json&where=&returnGeometry=false&spatialRel=esriSpatialRelIntersects&geometryType=esriGeometryPoint&inSR=4269&outFields=*&";
            try
            {
                GISNFHLSERVICE_FIRMPAN_QUERY.Append(gisnfhlQueryOutput);               

                // For degree-minute-second input, the point is rebuilt as longitude then latitude
                // joined by "%2C". For example, -93.5 and 42 give "-93.5%2C42". Decimal searches
                // use the caller's string unchanged.
                if (!isDecimalSearch)
                    latitudelongitude = Convert.ToString(ConvertMeridianToDecimal(longitude, isDecimalSearch)) + "%2C" + Convert.ToString(ConvertMeridianToDecimal(latitude, isDecimalSearch));

                string queryString = string.Format("geometry={0}", latitudelongitude);

                GISNFHLServiceLocationQuery lookup = new GISNFHLServiceLocationQuery(BingMapsKey, new GISNFHLServicesParameters(queryString), "nb-EN", "xml");				
                lookup.BaseURL = FemaPanelLongitudeLatitudeFormat;

                GISNFHLServiceLocation loc = lookup.Execute();
                // Any exception, whether from the conversion, the query or the result, ends in the
                // catch and returns an empty string.
                return loc.ToString();
                
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Gets the panelName from a specific Meridian Latitude Longitude given by the older/legacy/classic version
        /// </summary>
        public string GetPanelNameFromLatitudeLongitudeOld(Meridian latitude, Meridian longitude, bool isDecimalSearch)
        {
            try
            {
                // Both coordinates become decimal degrees and go into the ArcXML point as x =
                // longitude and y = latitude.
                float lat = ConvertMeridianToDecimal(latitude, isDecimalSearch);
                float lon = ConvertMeridianToDecimal(longitude, isDecimalSearch);

                // The whole ArcXML document is URL-encoded and sent as the ArcXMLRequest form
                // value in the POST body, with featurelimit="2" capping the features returned.
                string requestText = "ArcXMLRequest=" + HttpUtility.UrlEncode(string.Format("<?xml version=\"1.0\" encoding=\"UTF-8\"?><ARCXML version=\"1.1\"><REQUEST><GET_FEATURES featurelimit=\"2\" beginrecord=\"0\" outputmode=\"xml\" geometry=\"false\" envelope=\"true\"><LAYER id=\"SDE.msc_pbmp\" /><SPATIALQUERY subfields=\"#ALL#\"> <SPATIALFILTER relation=\"area_intersection\"> <MULTIPOINT><POINT x=\"{0}\" y=\"{1}\" /></MULTIPOINT></SPATIALFILTER></SPATIALQUERY></GET_FEATURES></REQUEST></ARCXML>", lon, lat)
                    , Encoding.UTF8);

                var url = Properties.Settings.Default.FemaPanelLongitudeLatitudeNewFormat;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.Headers.Add("Title", "Default Form");

                byte[] bytes = Encoding.UTF8.GetBytes(requestText);
                request.ContentType = "text/xml";
                // ContentLength is taken from the UTF-8 byte count, which is exactly what gets
                // written to the request stream.
                request.ContentLength = bytes.Length;
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();


                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                StreamReader srd = new StreamReader(response.GetResponseStream(), Encoding.ASCII);
                var data = srd.ReadToEnd();
                // The reply is read as ASCII and URL-decoded before the regex runs.
                data = HttpUtility.UrlDecode(data, Encoding.UTF8);

                // Captures the word characters after ITEM_ID=" up to the next non-word character.
                // Only the first match is used, so when two features come back, the first one's id
                // is returned.
                Regex regex = new Regex("MSC.PBMP.ITEM_ID=\"(?<panel_id>[\\w]+)[^\\w]");
                Match search_match = regex.Match(data);

                string panelName = "";
                if (search_match.Success)
                {
                    panelName = search_match.Groups["panel_id"].Value;
                }
                return panelName;
            }
            catch (Exception)
            {
                // Any failure, including an HTTP error status, returns "", the same result as a
                // reply with no match.
                return "";
            }
        }

        /// <summary>
        /// Decimal searches return Degrees as given. Otherwise the magnitudes of degrees,
        /// minutes/60 and seconds/3600 are summed and negated for West or South. For example, 93°
        /// 30' 0" West gives 93.5, which becomes -93.5.
        /// </summary>
        private float ConvertMeridianToDecimal(Meridian meridian, bool isDecimalSearch)
        {
            if (isDecimalSearch)
                return meridian.Degrees;

            float deg = Math.Abs(meridian.Degrees) + Math.Abs(meridian.Minutes) / 60f + Math.Abs(meridian.Seconds) / 3600f;

            if (meridian.Direction == "West" || meridian.Direction == "South")
                deg = -deg;

            if (meridian.Degrees < 0)
                deg = -deg;
            return deg;
        }

        /// <summary>
        /// Returns true when wininet reports a connection; the returned connection flags are not
        /// read.
        /// </summary>
        public static bool IsUserOnline()
        {
            InternetConnectionState_e e = 0;
            return InternetGetConnectedState(ref e, 0);
        }
    }
}

using System;
using System.Net;
using System.Xml;

namespace IXNEVAN.Regions.BingUtil
{
    /// <summary>
    /// Base class for Bing async communication
    /// </summary>
    public class BingMapBase
    {
        public string BaseURL { get; set; }
        public string Key { get; private set; }
        public BingParameters Parameters { get; private set; }

        public string Culture { get; private set; }
        public string Output { get; private set; }

        /// <summary>
        /// Default Ctor
        /// </summary>
        public BingMapBase()
        {
        }

        /// <summary>
        /// Initialising Ctor
        /// </summary>
        /// <param name="_key">Bing API key</param>
        /// <param name="_params">Bing request parameters</param>
        /// <param name="_culture">Culture</param>
        /// <param name="_output">Output type {XML}</param>
        public BingMapBase(
            string _key,
            BingParameters _params,
            string _culture,
            string _output
            )
        {
            // Whitespace-only keys are rejected too, so this constructor always leaves a usable
            // key.
            if(string.IsNullOrWhiteSpace(_key))
            {
                throw new MissingFieldException("Missing Bingmap key");
            }

            Key = _key;
            Parameters = _params;
            Culture = _culture;
            Output = _output;            
        }

        /// <summary>
        /// Contruct the URL
        /// </summary>
        public string URL
        {
            get
            {
                string url;
                // BaseURL is prepended unchanged, so it must already end with the query separator,
                // such as "?".
                url = BaseURL;
                // Parameters must be set first; with Culture "en-US" and Output "xml" this yields
                // "culture=en-US&...&output=xml&key=...".
                url += string.Format("culture={0}&{1}&output={2}&key={3}", Culture, Parameters.ToString(), Output, Key);
                return url;
            }
        }                      

        #region Public methods

        /// <summary>
        /// Performing the REST webrequest against Bing Async protocole
        /// </summary>
        /// <returns>XML document with Bing service result object</returns>
        public XmlDocument Execute()
        {
            HttpWebRequest webRequest = WebRequest.Create(URL) as HttpWebRequest;
            // GetResponse throws a WebException on an error status, so no document is returned
            // then.
            // The response is closed even when the answer is no XML, so its connection is freed.
            using (HttpWebResponse webResponse = webRequest.GetResponse() as HttpWebResponse)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(webResponse.GetResponseStream());
                return doc;
            }
        }

        #endregion Public methods        
    }
}

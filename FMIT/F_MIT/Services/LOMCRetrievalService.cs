using System.Collections.Generic;
using System.IO;
using System.Net;
using FMIT;

namespace F_MIT.Services
{
    /// <summary>
    /// Keeps the LOMC documents of each panel in a folder named after the panel under the panel
    /// directory, and downloads the ones the LOMC service lists for a panel.
    /// </summary>
    public class LOMCRetrievalService
    {
        public LOMCRetrievalService() { }

        private static string GetLOMCDirectory(string panelName)
        {
            return Path.Combine(Form1.GetPanelDirectory(), panelName);
        }

        /// <summary>
        /// The paths of the LOMC documents already downloaded for the panel, empty when none.
        /// </summary>
        public IList<string> GetExistingLOMCList(string panelName)
        {
            List<string> lomcs = new List<string>();
            string directory = GetLOMCDirectory(panelName);
            if (Directory.Exists(directory))
            {
                lomcs.AddRange(Directory.GetFiles(directory, "*.pdf"));
                lomcs.Sort();
            }
            return lomcs;
        }

        /// <summary>
        /// Downloads every LOMC the service lists for the panel into the panel's folder. Returns
        /// false when a document could not be fetched.
        /// </summary>
        public bool UpdateLOMCsInService(string panelNumber, string stateId)
        {
            PanelNameRetrievalService service = new PanelNameRetrievalService();
            List<string> lomcs = service.GetLOMCsFromPanelName(panelNumber, stateId);
            string directory = GetLOMCDirectory(panelNumber);
            Directory.CreateDirectory(directory);
            try
            {
                using (WebClient client = new WebClient())
                {
                    foreach (string lomc in lomcs)
                    {
                        string url = string.Format(Properties.Settings.Default.LOMCDocumentFormat, lomc);
                        client.DownloadFile(url, Path.Combine(directory, lomc + ".pdf"));
                    }
                }
            }
            catch (WebException)
            {
                return false;
            }
            return true;
        }
    }
}

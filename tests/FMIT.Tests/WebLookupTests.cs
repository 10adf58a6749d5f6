/*
 * Calls the web lookup classes directly against the base URL in the program's settings, which the
 * collection fixture's server answers. The tests check an address query's point and postal code,
 * the null result for an unknown address, the errors for a failed status or an answer that is not
 * XML, a panel found from degrees, minutes and seconds, and a LOMC update run through the user
 * control's background worker. The LOMC test removes the panel's folder first, so the download and
 * listing start from nothing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using F_MIT.Controls;
using F_MIT.Services;
using IXNEVAN.Regions.BingUtil;
using Xunit;
using static FMIT.Tests.TestSupport;

namespace FMIT.Tests
{
    [Collection("StandIn")]
    public class WebLookupTests
    {
        /// <summary>
        /// The URL is read from settings on each use, so the queries go wherever the program's own
        /// queries would.
        /// </summary>
        private static string BingBaseURL
        {
            get { return F_MIT.Properties.Settings.Default.BingLocationQueryBaseURL; }
        }

        [Fact]
        public void AddressQueryFindsItsPoint()
        {
            var query = new SingleBingLocationQuery(PanelNameRetrievalService.BingMapsKey, "query=1%20Main%20St%20Houston%20TX%2077002%20US&inclnb=1") { BaseURL = BingBaseURL };
            BingLocation location = query.Execute();
            // ToString gives longitude then latitude, joined by a URL-escaped comma.
            Assert.Equal("-95.3585%2c29.7633", location.ToString());
            Assert.Equal("77002", location.PostalCode);

            var unknown = new SingleBingLocationQuery(PanelNameRetrievalService.BingMapsKey, "query=9%20Nowhere%20Rd%20Austin%20TX%2078701%20US") { BaseURL = BingBaseURL };
            // A query with no match returns null instead of throwing.
            Assert.Null(unknown.Execute());

            // Two good matches, of which only the first has high confidence.
            var twoMatches = new SingleBingLocationQuery(PanelNameRetrievalService.BingMapsKey, "query=100%20Oak%20Hollow%20Dr%20Sugar%20Land%20TX%2077479%20US&inclnb=1") { BaseURL = BingBaseURL };
            // The point returned is the first match's.
            Assert.Equal("-95.635%2c29.581", twoMatches.Execute().ToString());
        }

        [Fact]
        public void ErrorStatusOrAnswerThatIsNoXmlThrows()
        {
            var query = new SingleBingLocationQuery(PanelNameRetrievalService.BingMapsKey, "inclnb=1") { BaseURL = BingBaseURL };
            // This query lacks the query= parameter, so the answer carries an error status and
            // Execute throws.
            Assert.ThrowsAny<Exception>(() => query.Execute());

            // The LOMC search answers JSON. Mono keeps two connections to a server, so a third
            // query times out if the earlier responses are left open.
            var notXml = new BingMapBase(PanelNameRetrievalService.BingMapsKey, new BingParameters("query=x"), "en-US", "xml") { BaseURL = BingBaseURL.Replace("REST/v1/Locations", "lomc/search") };
            // Each of the three calls must fail with XmlException; a timeout on the third would
            // fail the test instead.
            for (int i = 0; i < 3; i++)
                Assert.Throws<XmlException>(() => notXml.Execute());
        }

        [Fact]
        public void DegreesMinutesSecondsWestFindTheirPanel()
        {
            var service = new PanelNameRetrievalService();
            var latitude = new Meridian { Degrees = 29, Minutes = 45, Seconds = 36, Direction = "North" };
            // 29°45'36" N and 95°21'36" W come to about 29.76 and -95.36.
            Assert.Equal("48201C0690L", service.GetPanelNameFromLatitudeLongitude(latitude, new Meridian { Degrees = 95, Minutes = 21, Seconds = 36, Direction = "West" }, false, null));
            // East of Greenwich the same numbers fall in no panel.
            Assert.Equal("", service.GetPanelNameFromLatitudeLongitude(latitude, new Meridian { Degrees = 95, Minutes = 21, Seconds = 36, Direction = "East" }, false, null));
        }

        [Fact]
        public void UpdateLOMCsDownloadsAndListsThem()
        {
            // The folder is removed so that downloads from an earlier run cannot fill the list or
            // satisfy the file checks.
            string folder = Path.Combine(Form1.GetPanelDirectory(), "48201C0690L");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);

            using (var control = new LOMCUserControl())
            {
                control.CreateControl();
                control.Update("48201C0690L", "48");
                ListView list = control.Controls.OfType<ListView>().Single();
                // Before any update, the list is built from the emptied folder and so has no
                // items.
                Assert.Empty(list.Items);

                // Update LOMCs clicked twice: the second click leaves the running update alone,
                // and the service is called in the worker, which is still busy when it is done.
                var worker = (BackgroundWorker)Field(control, "UpdateLomcBackgroundWorker");
                var status = (ToolStripStatusLabel)Field(control, "tsStatus");
                bool busyWhenReady = false;
                // The |= keeps any moment when the label reads Ready while the worker still
                // reports busy.
                status.TextChanged += (sender, e) => busyWhenReady |= status.Text == "Ready" && worker.IsBusy;
                Raise(control, "btnUpdate_Click", EventArgs.Empty);
                Raise(control, "btnUpdate_Click", EventArgs.Empty);
                // Pumps messages for up to 30 seconds, so the worker's completion and progress
                // events run on this thread.
                for (DateTime end = DateTime.Now.AddSeconds(30); worker.IsBusy && DateTime.Now < end; )
                    Application.DoEvents();
                Assert.True(busyWhenReady);
                Assert.Equal("Ready", status.Text);

                // Both LOMCs are listed in this order, saved to the panel's folder, and the first
                // is written as a PDF file.
                Assert.Equal(new[] { "19-06-1234A", "20-06-2871A" }, list.Items.Cast<ListViewItem>().Select(item => item.Text));
                Assert.Equal(2, new LOMCRetrievalService().GetExistingLOMCList("48201C0690L").Count);
                Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(folder, "19-06-1234A.pdf")));
            }
        }
    }
}

using System;
using System.Globalization;
using System.Threading;
using IXNEVAN.Regions.BingUtil;
using Xunit;

namespace FMIT.Tests
{
    public class BingUtilTests
    {
        [Fact]
        public void ParametersSplitOnAmpersandAndJoinBack()
        {
            var parameters = new BingParameters("query=1%20Main%20St&inclnb=1");
            Assert.Equal("query=1%20Main%20St&inclnb=1", parameters.ToString());
            // An entry without '=' has no value to take.
            Assert.ThrowsAny<Exception>(() => new BingParameters("query"));
        }

        [Fact]
        public void UrlJoinsBaseCultureParametersOutputAndKey()
        {
            // The URL puts culture first, then the parameters as given, then output, then key, all
            // after BaseURL.
            var query = new BingMapBase("KEY", new BingParameters("query=x&inclnb=1"), "en-US", "xml") { BaseURL = "http://127.0.0.1/REST/v1/Locations?" };
            Assert.Equal("http://127.0.0.1/REST/v1/Locations?culture=en-US&query=x&inclnb=1&output=xml&key=KEY", query.URL);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        [InlineData("   ")]
        public void BlankKeyIsRefused(string key)
        {
            // Null, empty and whitespace-only keys are all refused with the same exception.
            Assert.Throws<MissingFieldException>(() => new BingMapBase(key, new BingParameters("a=1"), "en-US", "xml"));
        }

        [Fact]
        public void LocationGivesLongitudeThenLatitudeWithDecimalPointInAnyCulture()
        {
            // The thread culture is shared with later tests, so it is put back even when the
            // assertion fails.
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            try
            {
                // German formats decimals with a comma, so the expected text shows the output is
                // culture-independent.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // Latitude 51.2 and longitude 4.5 come out as "4.5,51.2", with the comma escaped
                // as %2c.
                Assert.Equal("4.5%2c51.2", new BingLocation("x", 51.2, 4.5).ToString());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
            }
        }
    }
}

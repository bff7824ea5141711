using BLL.Mailing;
using Xunit;

namespace BLL.Tests
{
    public class MailLinkTests
    {
        /// <summary>
        /// Dashboard mails link to the site root taken from the configured report URL
        /// ("EmailReportURL"); the dashboard's own path is added after it.
        /// </summary>
        [Theory]
        [InlineData("https://ump.example.org/Selrifen/Default.aspx?x=1", "https://ump.example.org/")]
        [InlineData("http://reports:8080", "http://reports:8080/")]
        [InlineData("reports.example.org/Selrifen", "")]
        public void TheDashboardLinkStartsAtTheSiteRoot(string configuredUrl, string expected)
        {
            Assert.Equal(expected, new ExtractUrlForReport().ExtractHostnameWithProtocol(configuredUrl));
        }
    }
}

using System.Collections.Generic;
using AppServer.Tests;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>A support ticket (the support page: SelrifenUI.asmx/SaveSupportTicket, GetSupportTicketById).</summary>
    [Collection("TormeVanSite")]
    public class SupportTicketTests
    {
        private readonly SiteFixture _site;

        public SupportTicketTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void TicketIsSavedForTheSignedInUserAndReadBack()
        {
            _site.SignInAsAdmin();

            var saved = (Dictionary<string, object>)_site.Call("SaveSupportTicket", new
            {
                supportTicket = new
                {
                    Subject = "Collection stuck", IssueType = 1, IssueSeverity = 2, IssueStatus = 0, IssueDateString = "2026/12/01",
                    IssueTimeString = "9:30 PM", Description = "The backup collection of backup01 hangs", SupportUserName = "admin",
                    UserSid = "S-1-5-21-9-9-9-9",
                },
            });
            Assert.Null(saved["ErrorMessage"]);

            var ticket = (Dictionary<string, object>)_site.Call("GetSupportTicketById", new { supportTicketId = saved["SupportTicketId"] });
            Assert.Equal("Collection stuck", ticket["Subject"]);
            Assert.Equal(2, ticket["IssueSeverity"]);
            // The ticket belongs to the caller, whatever SID the page sent.
            Assert.Equal(AppServerFixture.AdminSid, ticket["UserSid"]);
            Assert.Equal("The backup collection of backup01 hangs", ticket["Description"]);
        }
    }
}

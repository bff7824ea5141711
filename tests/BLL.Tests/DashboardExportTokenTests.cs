using BLL.Security;
using Common.Security;
using Xunit;

namespace BLL.Tests
{
    /// <summary>
    /// The dashboard PDF export opens the web UI with a token; the server accepts it once (and
    /// again only within the replay window) when it is signed with its secret and not expired.
    /// The secret comes from this assembly's config (DashboardExportTokenSecret).
    /// </summary>
    public class DashboardExportTokenTests
    {
        private const string Secret = "test-secret-for-dashboard-export-tokens";

        [Fact]
        public void ATokenSignedWithTheServerSecretNamesItsUser()
        {
            string token = ExportDashboardTokenHelper.CreateToken(@"CORP\alice", "S-1-5-21-1-2-3-1001", Secret, 120);

            var result = DashboardExportTokenValidationBLL.ValidateToken(token);

            Assert.True(result.Success, result.ErrorMessage);
            Assert.Equal(@"CORP\alice", result.UserName);
            Assert.Equal("S-1-5-21-1-2-3-1001", result.Sid);
            // The page load that follows may present it again within the replay window.
            Assert.True(DashboardExportTokenValidationBLL.ValidateToken(token).Success);
        }

        [Theory]
        [InlineData("another-secret", 120)]
        [InlineData(Secret, -1)]
        public void ForeignOrExpiredTokensAreRefused(string secret, int lifetimeSeconds)
        {
            string token = ExportDashboardTokenHelper.CreateToken(@"CORP\mallory", "S-1-5-21-1-2-3-1002", secret, lifetimeSeconds);

            var result = DashboardExportTokenValidationBLL.ValidateToken(token);

            Assert.False(result.Success);
            Assert.Equal("invalid_or_expired", result.ErrorMessage);
        }
    }
}

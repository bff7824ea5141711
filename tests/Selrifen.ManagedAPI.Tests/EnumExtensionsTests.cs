using Selrifen.ManagedAPI.Extensions;
using Xunit;

namespace Selrifen.ManagedAPI.Tests
{
    public class EnumExtensionsTests
    {
        [Fact]
        public void StringValueIsTheTextTheSettingsFormStores()
        {
            Assert.Equal("Archive from this server", ArchiveSelection.ArchiveFromThisServer.GetStringValue());
            Assert.Equal("No", YesNoSelection.No.GetStringValue());
            Assert.Equal("Data Domain", BackupJob.CanonicalTypes.DataDomain.GetStringValue());
        }

        [Fact]
        public void TimeoutComesFromTheMemberElseFromTheDefaultMember()
        {
            Assert.Equal(600, ConnectionTimeouts.timeout_600_Seconds.GetDefaultValue<ConnectionTimeouts, int>());
            Assert.Equal(120, ((ConnectionTimeouts)99).GetDefaultValue<ConnectionTimeouts, int>());
        }
    }
}

using Xunit;

namespace Common.Tests
{
    public class DataCacheTests
    {
        [Fact]
        public void ReadLoadsOnceWhileFreshAndReloadsWhenExpiredOrRefreshed()
        {
            int loads = 0;
            IDataCache<string, string> fresh = DataCache.Instance((string key) => key + (++loads), 60);
            Assert.Equal("a1", fresh["a"]);
            Assert.Equal("a1", fresh["a"]);
            fresh.Refresh("a");
            Assert.Equal("a2", fresh["a"]);

            loads = 0;
            IDataCache<string, string> expired = DataCache.Instance((string key) => key + (++loads), -1);
            Assert.Equal("b1", expired["b"]);
            Assert.Equal("b2", expired["b"]);
        }
    }
}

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

        [Fact]
        public void ConcurrentReadsOfExpiringEntriesEachGetTheirKeysValue()
        {
            // As the application server's calls read its static config params: entries refreshed by several threads at once.
            IDataCache<int, string> cache = DataCache.Instance((int key) => "v" + key, 0);
            var failures = new System.Collections.Concurrent.ConcurrentBag<string>();
            System.Threading.Tasks.Parallel.For(0, 8, thread =>
            {
                for (int i = 0; i < 50000; i++)
                {
                    int key = (thread * 7919 + i) % 200;
                    try { if (cache[key] != "v" + key) failures.Add("wrong value of " + key); }
                    catch (System.Exception e) { failures.Add(e.Message); }
                }
            });
            Assert.Empty(failures);
        }
    }
}

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Win32;
using Xunit;

namespace Common.Tests
{
    public class EncryptionKeyTests
    {
        [Fact]
        public void KeyReadByConcurrentCallsStaysInTheRegistry()
        {
            // Mono's file registry in the test's own folder (read as the process first opens the registry), holding the
            // product's key; the key saved as SetEncryptionKey saves it.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "encryptionkey-" + Guid.NewGuid().ToString("N")));
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DalneNo");
            Guid guid = Guid.NewGuid();
            var hosts = new List<string> { Utils.GetFullyQualifiedLocalhostName() };
            Assert.Null(EncryptionKey.SaveEncryptionKeyToRegistries("Key-1", guid, false, ref hosts));

            // As the application server's calls read it: each read stores it again under a new name, one after another
            // (often within a millisecond) and at once.
            var failures = new ConcurrentBag<string>();
            Parallel.For(0, 4, thread =>
            {
                for (int i = 0; i < 100; i++)
                {
                    var local = new List<string> { Utils.GetFullyQualifiedLocalhostName() };
                    try { if (EncryptionKey.GetEncryptionKeyFromRegistry(ref local, guid, false, true) != "Key-1") failures.Add("wrong key"); }
                    catch (Exception e) { failures.Add(e.Message); }
                }
            });
            Assert.Empty(failures);
        }
    }
}

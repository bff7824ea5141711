using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Tools.Tests
{
    public class DraleVanTests
    {
        [Fact]
        public void Writes_drive_space_and_one_counter_per_core()
        {
            // The output's folder doesn't exist yet: the tool makes it.
            string folder = Path.Combine(Path.GetTempPath(), "dralevan-" + Guid.NewGuid().ToString("N")), xml = Path.Combine(folder, "out.xml");
            var (code, output) = ToolRunner.Run("116_DraleVan", "DraleVan.exe", xml + " " + Path.GetTempPath());
            Assert.True(code == 0, output);
            var root = XDocument.Load(xml).Root;
            Assert.True(long.Parse(root.Element("logDrive").Attribute("total").Value) > 0);
            Assert.Equal("", root.Element("snapshotDrive").Attribute("total").Value);
            Assert.Equal(Environment.ProcessorCount, root.Elements("core").Count());
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Missing_output_path_ends_with_87()
        {
            var (code, output) = ToolRunner.Run("116_DraleVan", "DraleVan.exe", "");
            Assert.Equal(87, code);
            Assert.Contains("Usage: DraleVan.exe", output);
        }
    }
}

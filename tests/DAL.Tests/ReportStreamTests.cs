using System;
using System.IO;
using Common;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// Report data streams (ReportDAL's and the BLL's own data sources) carry one record per row:
    /// a null mask, then the values of the other columns; readers stop at EndOfStreamException.
    /// </summary>
    public class ReportStreamTests
    {
        [Fact]
        public void ReadRecordSkipsNullColumnsAndEndsWithEndOfStream()
        {
            // Column types as Selrifen.DataSources writes them: 3 = Int32, 0 = string.
            byte[] types = { 3, 0, 0, 0, 0, 0, 0, 0, 0 };
            var data = new MemoryStream();
            using (var writer = new BinaryWriter(data, System.Text.Encoding.UTF8, true))
            {
                writer.Write(new byte[] { 0x04, 0x01 }); // column 2 and column 8 are NULL
                writer.Write(42);
                writer.Write("sid");
                foreach (var text in new[] { "c3", "c4", "c5", "c6", "c7" }) writer.Write(text);
            }
            data.Position = 0;

            using (var reader = new BinaryReader(data))
            {
                object[] record = ReportStream.ReadRecord(reader, types);

                Assert.Equal(new object[] { 42, "sid", null, "c3", "c4", "c5", "c6", "c7", null }, record);
                Assert.Throws<EndOfStreamException>(() => ReportStream.ReadRecord(reader, types));
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Common.Enums;
using Entities;
using Entities.Reports;
using OfficeOpenXml;
using Selrifen.Reporting.ReportExporting;
using Xunit;

namespace Selrifen.Reporting.Tests
{
    /// <summary>
    /// Each export format through ReportExporter.Create(...).Export(), the way BLL exports a saved
    /// report; the files are kept in exports/ beside the test assembly.
    /// </summary>
    public class ExportTests
    {
        private static readonly string OutDir = Path.Combine(Path.GetDirectoryName(typeof(ExportTests).Assembly.Location), "exports");

        private static byte[] Export(string fileType, string fileName, AdditionalInfoExportReport info = null)
        {
            var exporter = ReportExporter.Create(new[] { ReportFixture.SavedReport() }, fileType, null, info ?? ReportFixture.Info(), EReportDataActionType.Export);
            byte[] bytes;
            using (var stream = exporter.Export())
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                bytes = ms.ToArray();
            }
            Directory.CreateDirectory(OutDir);
            File.WriteAllBytes(Path.Combine(OutDir, fileName), bytes);
            return bytes;
        }

        [Fact]
        public void Csv_holds_header_and_every_row()
        {
            var lines = Encoding.UTF8.GetString(Export("csv", "report.csv")).TrimEnd('\0').Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);

            Assert.StartsWith("Nightly backup sizes generated at", lines[0]);
            Assert.Equal("\"Client\",\"Backup Date\",\"Size(MB)\"", lines[2]);
            for (int i = 0; i < ReportFixture.Clients.Length; i++)
                Assert.Equal($"\"{ReportFixture.Clients[i]}\",\"{ReportFixture.Dates[i]}\",\"{(ReportFixture.Bytes[i] / 1048576.0).ToString("F2")}\"", lines[3 + i]);
            // the footer: the sum of the sizes
            Assert.Equal($"\"\",\"\",\"{9.0.ToString("F2")}\"", lines[6]);
        }

        [Fact]
        public void Csv_of_data_with_an_apostrophe_in_a_column_name_holds_every_row()
        {
            var csv = Encoding.UTF8.GetString(Export("csv", "report-apostrophe.csv", ReportFixture.Info(extraColumn: "Owner's")));

            foreach (var client in ReportFixture.Clients)
                Assert.Contains($"\"{client}\"", csv);
        }

        [Fact]
        public void Csv_filtered_on_more_than_a_size_in_mb_holds_only_the_larger_rows()
        {
            var saved = ReportFixture.SavedReport();
            saved.criteria["ViewState"] = new QueryCriteriaItem { Values = new List<object> {
                "<ColumnsSettings><Filters><![CDATA[{\"groupOp\":\"AND\",\"rules\":[{\"field\":\"Bytes\",\"op\":\"gt\",\"data\":\"1\"}]}]]></Filters></ColumnsSettings>" } };
            string csv;
            using (var reader = new StreamReader(ReportExporter.Create(new[] { saved }, "csv", null, ReportFixture.Info(), EReportDataActionType.Export).Export()))
                csv = reader.ReadToEnd();

            Assert.DoesNotContain(ReportFixture.Clients[0], csv);
            Assert.Contains(ReportFixture.Clients[1], csv);
            Assert.Contains(ReportFixture.Clients[2], csv);
        }

        [Fact]
        public void Export_stream_hands_out_the_last_byte_of_a_full_batch()
        {
            // The pipe TabularReportExporter returns: a batch of 2 MB, then "b" and the terminator.
            int fetches = 0;
            var pipe = new Common.DelegatePipeStream(w =>
            {
                if (fetches++ > 0) { w.WriteByte((byte)'b'); return false; }
                w.Write(Enumerable.Repeat((byte)'a', 2 * 1024 * 1024).ToArray(), 0, 2 * 1024 * 1024);
                return true;
            });
            var buf = new byte[2 * 1024 * 1024 + 8];

            Assert.Equal(2 * 1024 * 1024 - 1, pipe.Read(buf, 0, 2 * 1024 * 1024 - 1));
            Assert.Equal(3, pipe.Read(buf, 2 * 1024 * 1024 - 1, 8));
            Assert.Equal("ab\0", Encoding.ASCII.GetString(buf, 2 * 1024 * 1024 - 1, 3));
        }

        [Fact]
        public void Pdf_opens_and_shows_every_row()
        {
            var bytes = Export("pdf", "report.pdf");

            var reader = new iTextSharp.text.pdf.PdfReader(bytes);
            Assert.True(reader.NumberOfPages >= 1);
            var text = string.Concat(Enumerable.Range(1, reader.NumberOfPages).Select(p => Encoding.ASCII.GetString(reader.GetPageContent(p))));
            Assert.Contains("(Nightly backup sizes)", text);
            Assert.Contains("(Client)", text);
            foreach (var client in ReportFixture.Clients)
                Assert.Contains("(" + client + ")", text);
            Assert.Contains("(" + 9.0.ToString("F2") + ")", text);
        }

        [Fact]
        public void Pdf_of_the_old_design_without_a_logo_shows_every_row()
        {
            var info = ReportFixture.Info();
            info.Use2020ReportExportPDF = false;
            var reader = new iTextSharp.text.pdf.PdfReader(Export("pdf", "report-old.pdf", info));

            var text = string.Concat(Enumerable.Range(1, reader.NumberOfPages).Select(p => Encoding.ASCII.GetString(reader.GetPageContent(p))));
            foreach (var client in ReportFixture.Clients)
                Assert.Contains("(" + client + ")", text);
        }

        [Fact]
        public void Html_of_the_old_design_grouped_by_a_hidden_column_shows_every_row()
        {
            var saved = ReportFixture.SavedReport();
            saved.criteria["GroupBy"] = new QueryCriteriaItem { Values = new List<object> { "ClientName" } };
            saved.criteria["ViewState"] = new QueryCriteriaItem { Values = new List<object> { "<ColumnsSettings><Column name=\"ClientName\" hidden=\"true\" /></ColumnsSettings>" } };
            string html;
            using (var reader = new StreamReader(ReportExporter.Create(new[] { saved }, "htm", null, ReportFixture.Info(use2020: false), EReportDataActionType.Export).Export()))
                html = reader.ReadToEnd();

            foreach (var client in ReportFixture.Clients)
                Assert.Contains(">" + client + "</td>", html);
        }

        [Fact]
        public void Xlsx_opens_with_one_sheet_row_a_report_row()
        {
            var bytes = Export("xlsx", "report.xlsx");

            using (var package = new ExcelPackage(new MemoryStream(bytes)))
            {
                var sheet = package.Workbook.Worksheets.First();
                var cells = sheet.Cells[sheet.Dimension.Address].Select(c => c.Text).ToList();
                Assert.Contains("Client", cells);
                for (int i = 0; i < ReportFixture.Clients.Length; i++)
                {
                    var row = sheet.Cells.First(c => c.Text == ReportFixture.Clients[i]).Start.Row;
                    var rowText = sheet.Cells[row, 1, row, sheet.Dimension.End.Column].Select(c => c.Text).ToList();
                    Assert.Contains((ReportFixture.Bytes[i] / 1048576.0).ToString("F2"), rowText);
                }
            }
        }

        [Fact]
        public void Html_page_has_a_table_row_a_report_row()
        {
            var html = Encoding.UTF8.GetString(Export("htm", "report.htm")).TrimEnd('\0');

            Assert.Contains("<title>Nightly backup sizes</title>", html);
            Assert.Contains(">Client</th>", html);
            var rows = Regex.Matches(html, "<tr class=\"(odd|even)[^\"]*\">(.*?)</tr>", RegexOptions.Singleline);
            Assert.Equal(ReportFixture.Clients.Length, rows.Count);
            for (int i = 0; i < rows.Count; i++)
            {
                Assert.Contains(">" + ReportFixture.Clients[i] + "</td>", rows[i].Value);
                Assert.Contains(">" + (ReportFixture.Bytes[i] / 1048576.0).ToString("F2") + "</td>", rows[i].Value);
            }
            Assert.EndsWith("</html>", html.TrimEnd());
        }
    }
}

using System.IO;
using Common.Enums;
using Selrifen.Reporting.ReportExporting;
using Xunit;
namespace Selrifen.Reporting.Tests
{
    public class ScratchOld
    {
        [Theory]
        [InlineData("pdf")] [InlineData("csv")] [InlineData("htm")] [InlineData("txt")] [InlineData("html_i")]
        public void Old(string type)
        {
            var info = ReportFixture.Info(false); info.logoBase64 = System.Convert.ToBase64String(File.ReadAllBytes("/work/main/044_SelrifenReporting/src/Resources/PdfLogo.png"));
            var exporter = ReportExporter.Create(new[] { ReportFixture.SavedReport() }, type, null, info, EReportDataActionType.Export);
            using (var s = exporter.Export()) using (var f = File.Create("/tmp/old." + type)) s.CopyTo(f);
        }
        [Theory]
        [InlineData("txt")] [InlineData("html_i")]
        public void New(string type)
        {
            var info = ReportFixture.Info(true);
            var sr = ReportFixture.SavedReport(); sr.includeCriteria = true; sr.includeReportDescription = true; sr.savedreport_description = "desc";
            var exporter = ReportExporter.Create(new[] { sr }, type, null, info, EReportDataActionType.Export);
            using (var s = exporter.Export()) using (var f = File.Create("/tmp/new." + type)) s.CopyTo(f);
        }
    }
}

using System;
using System.Linq;
using AlvaNix.BrData;
using AlvaNix.BrDbo;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using AlvaNix.Imports;

namespace PriveTec.BrHtmGen
{
   public partial class TMainForm
   {
      private const string uc_strIndexFileName = "index.html";
      private const string uc_strIndexHeader = "<!DOCTYPE html>\r\n<html>\r\n<head><title>Reports</title></head>\r\n<body>\r\n<h2 class=\"reporttitle\">Reports (Index)</h2>\r\n<table class=\"sfgrid\">";
      private const string uc_strIndexFooter = "</table>\r\n</body>\r\n</html>";
      // A report exported to the location, linked to its file
      private const string uc_strReportRowFmt = "<tr class=\"level1\"><td class=\"firstitem\"><span class=\"level1\"><a href=\"{0}\">{1}</a></span></td></tr>";
      // A web iteration of that report, linked to the web viewer
      private const string uc_strWebReportRowFmt = "<tr class=\"level2\"><td class=\"seconditem\"><span class=\"level2\"><a href=\"{0}\">{1} (id: {2})</a></span></td></tr>";

      /// <summary>
      /// Writes the report index (option ReportIndex): in each report location, index.html lists
      /// the reports exported there, each linked to its file, and under each its web iterations
      /// (those regenerated: viewed within RetentionQualifiedIterationDays), linked to the viewer.
      /// </summary>
      private void CreateIndex()
      {
         int numDaysOfNoAccess = BrGlobalVariables.GetOptionValue<int>( TBrOptionCode.RetentionQualifiedIterationDays );
         IBrCustomReportDbo customReportDbo = TBrCustomReportDbo.GetCustomReportDbo();

         foreach ( var location in customReportDbo.GetExportedReportIds().Select( customReportDbo.GetCustomReport )
                     .GroupBy( report => report.Attributes.GetAttributeValue<string>( TBrCustomReportAttribute.reportlocation ) ) )
         {
            TStringList page = new TStringList();
            page.Add( uc_strIndexHeader );
            foreach ( IBrCustomReportItem customReport in location )
            {
               string reportName = customReport.Attributes.GetAttributeValue<string>( TBrCustomReportAttribute.reportname );
               TExportType exportType = customReport.Attributes.GetAttributeValue<TExportType>( TBrCustomReportAttribute.exporttype );
               // The file the export writes: <name>.html, .csv or .gif
               page.Add( String.Format( uc_strReportRowFmt, ( reportName + "." + ( exportType == TExportType.image ? "gif" : exportType.ToString() ) ).UrlEncodePath(),
                  reportName.FilterTags() ) );

               foreach ( int sharedReportId in TBrSharedReportDbo.GetSharedReportDbo().GetSharedReportIds( customReport.CustomReportId, numDaysOfNoAccess ) )
               {
                  page.Add( String.Format( uc_strWebReportRowFmt, ReportEmailHandler.GetWebReportURL( sharedReportId, 1 ).FilterTags(),
                     GetCustomReport( sharedReportId ).Attributes.GetAttributeValue<string>( TBrCustomReportAttribute.reportname ).FilterTags(), sharedReportId ) );
               }
            }
            page.Add( uc_strIndexFooter );

            // The location ends with a directory separator, as for the report files. A location
            // that can't be written is logged, and the other locations still get their index.
            try
            {
               Logger.LogInfo( string.Format( "Writing report index {0}{1}", location.Key, uc_strIndexFileName ) );
               page.SaveToFile( location.Key + uc_strIndexFileName );
            }
            catch ( Exception error )
            {
               Logger.LogError( string.Format( "Failed to write report index {0}{1}: {2}", location.Key, uc_strIndexFileName, error.Message ) );
            }
         }
      }
   }
}

/*
 * Stores generated report text for a shared report in the database. SaveText first deletes the
 * stored output at the same index and stamps the report's generation time. It then inserts the new
 * text as a stream and finally resets the status of the requests linked to the report. Each step
 * opens its own query from WaitSqlQuery. Image saving and WaitUpdate throw NotSupportedException,
 * and the static helpers create a new instance for each call.
 */
using System;
using System.Linq;

using AlvaNix.Common;
using AlvaNix.BrGlobals;
using AlvaNix.BrData;

namespace AlvaNix.BrDbo
{
    public class TBrReportOutputDbo : TBrSqlDbo, IReportOutputDbo
    {
        //------------------------------------------------------------------------------
        // Interface IReportOutputDbo methods:

        private void ClearRequest( int sharedReportId )
        {
            // Sets statuscode to 0 on every zrequests row that zsharedreport links to this shared
            // report.
            IBrQuery query = WaitSqlQuery();
            query.SQLPackage = new TSQLPackage(
                "update zrequests\r\n"+
                "   set statuscode = 0\r\n"+
                "where request_id in (select request_id from zsharedreport where sharedreport_id = @sharedreport_id)\r\n"
            );
            query.SQLPackage.AddParameter( "@sharedreport_id", sharedReportId );
            query.ExecuteNonQuery();
        }

        private void DeleteExisting( int sharedReportId, TExportType fileType, int textIndex )
        {
            IBrQuery query;
            // Csv and html output is stored in zreportoutputtext, keyed by reporttextindex and
            // filetype. Any other type targets zreportoutputimage by reportimageindex with no
            // filetype filter. Example: html with index 2 deletes the text rows with index 2 and
            // filetype html. In the same batch, lastgendatetime is set to the current UTC time.
            bool isFileTypeCSV = fileType.IsOneOf( TExportType.csv, TExportType.html );
            string reportTextOrImage = isFileTypeCSV ? "text" : "image";

            query = WaitSqlQuery();
            query.SQLPackage = new TSQLPackage(
                "delete from zreportoutput" + reportTextOrImage + "\r\n" +
                "where sharedreport_id = @sharedreport_id\r\n" +
                "  and report" + reportTextOrImage + "index = @reportindex\r\n" +
                ( isFileTypeCSV ? "  and filetype = @filetype" : string.Empty ) + "\r\n" +
                ";\r\nupdate zsharedreport\r\n" +
                   "   set lastgendatetime = getutcdate()\r\n " +
                 "where sharedreport_id = @sharedreport_id\r\n" +
                ";\r\n"
            );
            query.SQLPackage.AddParameter( "@sharedreport_id", sharedReportId );
            query.SQLPackage.AddParameter( "@reportindex", textIndex );
            query.SQLPackage.AddParameter( "@filetype", fileType.ToString() );
            query.ExecuteNonQuery();
        }

        public void SaveText( int sharedReportId, TExportType fileType, IStringList strings, int textIndex = 1 )
        {
            Logger.LogInfo( string.Format(
                "TBrReportOutputDbo.SaveText: sharedReportId:{0} fileType:{1} strings.Count:{2} textIndex:{3}", 
                sharedReportId, fileType.ToString(), strings.Count, textIndex ) );

            // The delete runs before the insert, so the index holds only the new text. The request
            // reset comes last, after the text is stored.
            DeleteExisting( sharedReportId, fileType, textIndex );

            IBrQuery query = WaitSqlQuery();
            query.SQLPackage = new TSQLPackage(
                "insert into zreportoutputtext (sharedreport_id, reporttextindex, reporttext, filetype) "+
                "values (@sharedreport_id, @reporttextindex, @reporttext, @filetype);");
            query.SQLPackage.AddParameter( "@sharedreport_id", sharedReportId );
            query.SQLPackage.AddParameter( "@reporttextindex", textIndex );
            // The lines are passed as a text reader stream, not as one concatenated string.
            query.SQLPackage.AddStream( "@reporttext", strings.GetTextReader() );
            query.SQLPackage.AddParameter( "@filetype", fileType.ToString() );
            query.ExecuteNonQuery();

            ClearRequest( sharedReportId );
        }

        public void SaveImage( int sharedReportId, TGifImage image )
        {
            throw new NotSupportedException();
        }
        // end of IReportOutputDbo interface implementation
        //------------------------------------------------------------------------------

        public override bool WaitUpdate()
        {
            throw new NotSupportedException();
        }

        // Save report output
        public static void SaveOutputText( int sharedReportId, TExportType fileType, IStringList strings, int textIndex = 1 )
        {
            // A new instance is created for each call, so separate saves share no object state.
            IReportOutputDbo dbo = new TBrReportOutputDbo();
            dbo.SaveText( sharedReportId, fileType, strings, textIndex );
        }

        public static void SaveOutputImage( int sharedReportId, TGifImage image )
        {
            IReportOutputDbo dbo = new TBrReportOutputDbo();
            dbo.SaveImage( sharedReportId, image );
        }
    }  //  TBrReportOutputDbo : IReportOutputDbo
}

using System;
using System.Linq;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.Common;

namespace AlvaNix.BrDbo
{
    public partial class TBrSfHistoryDbo
    {
        /// <summary>
        /// Marks a backup server's day as failed when the server logged an error message that day
        /// (servermessagelog), so the server row of the report shows it.
        /// </summary>
        private void ReadServerStatus(TBrSfHistoryData theData)
        {
            IBcDateRange queryDateRange = GetQueryDateRange();
            string strLocal = TBrSfDetailDboHelper.GetLocalServerTimeString(_qc);
            IBcTimeZone selectedTimeZone = BrGlobalVariables.TimeZones.GetTimeZoneByName(_qc.GetValue(TBrQueryCriteriaCode.TimeZone));

            using (IBrQuery query = WaitSqlQuery())
            {
                query.SQLPackage = new TSQLPackage(string.Format(uc_SqlSelectServer, gc_strDateFromPlaceholder, gc_strDateToPlaceholder, strLocal, string.Empty));
                query.SQLPackage.AddParameter(gc_strDateFromPlaceholder, queryDateRange.GetFromDateTime());
                query.SQLPackage.AddParameter(gc_strDateToPlaceholder, queryDateRange.GetToDateTime());
                query.Execute();

                while (!query.EOF && !IsStopping())
                {
                    DateTime dtTime = query.FieldByName("messagedatetime" + strLocal).AsDateTime();
                    if (strLocal.Length == 0)
                        dtTime = selectedTimeZone.ConvertTimeFromUtc(dtTime);
                    string strServerName = string.Format(uc_strServerProductFmt,
                        query.FieldByName(uc_FieldServerName).AsString().TrimEnd(),
                        query.FieldByName(uc_FieldProductName).AsString().TrimEnd());

                    int nDayIndex = theData.GetDateRange().FindDayIndex(dtTime);
                    IBrSfLevel1Item level1Item = theData.GetItems().FirstOrDefault(item => item.GetName() == strServerName);
                    if (level1Item != null && nDayIndex >= 0)
                        level1Item.SetServerStatus(nDayIndex, TBrBackupStatus.BR_FAILED_BACKUP);
                    query.Next();
                }
                query.Close();
            }
        }
    }
}

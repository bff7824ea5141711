/*
 * Maps a report code to a factory for its form class and creates the form from a custom report.
 * GetReportRef returns a reference only for the custom tabular, SF detail pages and SF report
 * codes. NewReport builds its form from that reference, so any other code fails inside
 * GetReportRef before a form is created.
 */
using System;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using AlvaNix.BrData;

namespace PriveTec.BrGui
{
    public static class TBcReportCreator
    {
        /// <summary>
        /// Returns a reference that can create the form, not the form itself. For codes that have
        /// no reference, an exception is thrown instead of returning null.
        /// </summary>
        public static IBrReportRef GetReportRef(TBrReportCode nReportCode)
        {
            IBrReportRef result = null;
            // Cases that share one exit are stacked with no body in between. Each group ends in a
            // throw or a result assignment, so no code is reached by accident.
            switch (nReportCode)
            {
                case TBrReportCode.AccountRegister:

                case TBrReportCode.AuditTrail:

                case TBrReportCode.BackupChangesInfo:

                case TBrReportCode.CallerInformation:

                case TBrReportCode.CallerInformationCallPath:

                case TBrReportCode.CallerLog:

                case TBrReportCode.CallerWorkload:

                case TBrReportCode.CallingStatus:

                case TBrReportCode.CheckedOutBackupTapes:

                case TBrReportCode.ClientSystemHealth:

                case TBrReportCode.CurrentActiveOutcalls:

                    throw new NotImplementedException();

                case TBrReportCode.BackupConfiguration:

                case TBrReportCode.BackupData:

                case TBrReportCode.BackupHistory:

                case TBrReportCode.CallerContactData:

                    throw new NotImplementedException();

                // Only this case and the two SF cases below assign a result. This is why result
                // can be returned without a null check.
                case TBrReportCode.CustomTabularReport:

                    result = new TBrReportRef<TFlexReportForm>();
                    break;

                case TBrReportCode.LicenseMetering:

                    throw new NotImplementedException();

                case TBrReportCode.SFDetailPages:

                    result = new TBrReportRef<TSfDetailPagesForm>();
                    break;

                case TBrReportCode.SFReport:

                    result = new TBrReportRef<TSfReportForm>();
                    break;

                case TBrReportCode.Alarm:

                case TBrReportCode.AlarmAccount:

                case TBrReportCode.AlarmPointHistogram:

                case TBrReportCode.AlarmVerification:

                case TBrReportCode.AlarmWorkload:

                case TBrReportCode.Producer:

                case TBrReportCode.ToneDialSequence:

                case TBrReportCode.VerificationResults:

                case TBrReportCode.VerificationSchedule:

                case TBrReportCode.VerificationSystemHealth:

                    throw new NotImplementedException();

                default:
                    // Codes that no case lists, such as a newly added enum value, end here. This
                    // is a separate exception path from the listed codes.
                    throw Extensions.UnknownException(nReportCode, "nReportCode");
            }
            return result;
        }

        public static TBrBaseReportForm NewReport(TComponent Owner, TBrReportCode nReportCode, IBrCustomReportItem customReport)
        {
            TBrBaseReportForm result;

            // GetReportRef throws for an unsupported code, so result is never left null at this
            // point.
            result = GetReportRef(nReportCode).CreateInstance();

            // The form is given both the report and that report's own criteria. A null
            // customReport fails here with a null reference.
            result.Initialize(customReport, customReport.Criteria);

            return result;
        }

        public static TBrBaseReportForm NewReportAndRun(TComponent Owner, TBrReportCode nReportCode, IBrScalarQueryCriteriaData qcInitial)
        {
            throw new NotImplementedException();
        }

        public static TBrBaseReportForm OpenReport(TComponent Owner, int nReportId, IBrScalarQueryCriteriaData qcInitial)
        {
            throw new NotImplementedException();
        }

        public static TBrBaseReportForm OpenReportAndRun(TComponent Owner, int nReportId, IBrScalarQueryCriteriaData qcInitial)
        {
            throw new NotImplementedException();
        }
    }
}

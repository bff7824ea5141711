using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using AlvaNix.BrGlobals;
using AlvaNix.Common;
using AlvaNix.BrData;
using AlvaNix.BrDbo;

using PriveTec.BrGui;
using AlvaNix.BrModels;

namespace PriveTec.BrHtmGen
{
   public partial class TMainForm : TForm
   {
      #region Public Methods

      /// <summary>
      /// Default constructor.
      /// </summary>
      public TMainForm()
         : base()
      {
         return;
      }
      #endregion

      #region Private methods
      private TBrBaseReportForm CreateReportForm( IBrCustomReportItem customReport )
      {
         // Create the report form with the single-iteration report criteria
         TBrReportCode reportType = customReport.Attributes.GetAttributeValue<TBrReportCode>( TBrCustomReportAttribute.reporttype );
         TBrBaseReportForm reportForm = TBcReportCreator.NewReport( this, reportType, customReport );
         if (reportForm == null)
         {
            // NewReport returns null for report types it does not handle. This throw turns that
            // case into a clear failure.
            throw new System.Exception("TMainForm.CreateReportForm: unsupported report form.");
         }
         return reportForm;
      }

      /// <summary>
      /// Generates the specified custom report and exports the data.
      /// </summary>
      /// <param name="customReportName">Custom report name for report to generate</param>
      private void GenerateCustomReport(string customReportName)
      {
         // Custom report object to be loaded/used
         IBrCustomReportItem customReport = null;
         // Report form used during export process
         TBrBaseReportForm reportForm = null;
         ICustomReportForm customReportForm = null;


 
         // Read the database for the report
         Logger.LogInfo(string.Format("Loading information for report \"{0}\"", customReportName));
         // Export failures are logged and swallowed below, so iteration generation still runs
         // afterwards.
         customReport = GetCustomReport(customReportName);

         // Determine if a custom report is set for export
         if ( customReport.Attributes.GetAttributeValue<TExportType>( TBrCustomReportAttribute.exporttype ) != TExportType.disabled )
         {
            try
            {
               Logger.LogInfo( string.Format( "Exporting report \"{0}\" to {1}", customReportName,
                  customReport.Attributes.GetAttributeValue<string>( TBrCustomReportAttribute.reportlocation ) ) );

               reportForm = CreateReportForm( customReport );
               try
               {
                  customReportForm = reportForm;
                  TReportDatabaseExportHandler.ExportToFile(
                     customReportForm, customReport, true );
                  Logger.LogInfo( string.Format( "Successfully exported report \"{0}\"", customReportName ) );

                  // Report file export is not corresponding to emailing
                  // emailing is applicable to specific shared report id
                  // only report templates are considered here ommit building URL...
                  if ( customReport.Attributes.GetAttributeValue<bool>( TBrCustomReportAttribute.notifyyesno ) )
                  {
                     // Report generator manager will send email
                     if ( ( !( customReport.Criteria as IBrQueryCriteriaSet ).HasValue( TBrQueryCriteriaCode.SfOnlyNotifyOnError ) ||
                              customReportForm.HasFailure() ) )
                     {
                        Logger.LogInfo( string.Format( "Email notification for file export being sent for \"{0}\"", customReportName ) );
                        ReportEmailHandler.EmailFileReportNotification( customReport, reportForm ); // With Attachments
                     }
                  }
               }
               finally
               {
                  customReportForm = null;
                  // Disposal runs whether the export succeeded or failed, so each run gets a fresh
                  // form.
                  reportForm = reportForm.DisposeObject();
               }
            }
            catch ( Exception error )
            {
               Logger.LogError(
                  string.Format( "Failed to complete file export of report \"{0}\": {1}", customReportName, error.Message ) );
            }
         }

         // determine if number of days to generate iterations for 
         int numDaysOfNoAccess = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.RetentionQualifiedIterationDays);
         Logger.LogInfo(string.Format("Allowing {0} days of non-access before stopping generation.", numDaysOfNoAccess));

         // Only iterations accessed within the configured number of days are regenerated.
         IEnumerable<int> sharedReportIds = TBrSharedReportDbo.GetSharedReportDbo().GetSharedReportIds(customReport.CustomReportId, numDaysOfNoAccess);
         if (sharedReportIds.Count() > 0)
         {
            // Check for optimization...
            bool bOptimizeTemplateExport = BrGlobalVariables.GetOptionValue<bool>( TBrOptionCode.ReportGenEnableOptimization );

            DateTime startTime = DateTime.Now;
            // Allow the report to be generated
            Logger.LogInfo(string.Format("Generating report \"{0}\"\r\n  Iterations count: {1} ",
                           customReportName, sharedReportIds.Count() ));

            Logger.LogInfo(string.Format("Generating {0} report viewer iterations for template report \"{1}\"", sharedReportIds.Count(), customReportName));
            foreach (int sharedReportId in sharedReportIds)
            {
               // GenerateSharedReport rethrows, so one failing iteration stops the remaining ones
               // and ends the run with an error.
               GenerateSharedReport(sharedReportId);
            }
            Logger.LogInfo(string.Format("Report \"{0}\" successfully generated in {1}.", customReportName, ( DateTime.Now - startTime ).ToLoggingText()));
         }

         return;
      }

      /// <summary>
      /// Generates/regenerates the specified shared report.
      /// </summary>
      /// <param name="sharedReportId">Shared report ID for the report to generate</param>      
      public void GenerateSharedReport(int sharedReportId)
      {
         // Custom report object to be loaded/used
         IBrCustomReportItem customReport = null;
         TBrBaseReportForm reportForm = null;
         string userEmailAddress = null;
         ICustomReportForm customReportForm = null;
         DateTime cTime, fTime;

         // initialize
         cTime = fTime = DateTime.Now;

         try
         {
            Logger.LogInfo(string.Format("Loading information for web report (id: {0})", sharedReportId));

            Logger.LogInfo(string.Format("Iteration (id {0}): Objects creating started.", sharedReportId));

            // Read the database for the report
            customReport = GetCustomReport(sharedReportId);

            // Create the report form with the single-iteration report criteria
            reportForm = CreateReportForm( customReport );
            try
            {
               customReportForm = reportForm;

               customReportForm.SetSharedReportId( sharedReportId );

               fTime = DateTime.Now;
               Logger.LogInfo(string.Format("Iteration (id {0}): Objects creating complete in {1}.", sharedReportId, ( fTime - cTime ).ToLoggingText()));
               Logger.LogInfo(string.Format("Generating web report (id: {0}, name: \"{1}\")", sharedReportId,
                                            customReport.Attributes.GetAttributeValue<string>( TBrCustomReportAttribute.reportname )));

               // Export the iteration report to the database
               TReportDatabaseExportHandler.ExportToDatabase( sharedReportId, customReportForm, customReport, true );

               Logger.LogInfo(string.Format("Successfully generated web report (id: {0}, name: \"{1}\")", sharedReportId,
                                            customReport.Attributes.GetAttributeValue<string>( TBrCustomReportAttribute.reportname )));

               // _generateWebViewEmails is set to false at startup, so this branch is not taken in
               // runs started through ModelReadyStartup.
               if ( _generateWebViewEmails && customReport.Attributes.GetAttributeValue<bool>( TBrCustomReportAttribute.notifyyesno ) )
               {
                  // Report generator manager will send email...
                  // Check criteria: reportgeneratormanager /EO(1): should email be sent only on errors ?? 
                  if ( ( !( customReport.Criteria as IBrQueryCriteriaSet ).HasValue( TBrQueryCriteriaCode.SfOnlyNotifyOnError ) || customReportForm.HasFailure() ) )
                  {
                     userEmailAddress = TBrSharedReportDbo.GetSharedReportDbo().GetSharedReportViewerAddress( sharedReportId );
                     // An empty viewer address skips the e-mail.
                     if ( userEmailAddress.Length > 0 )
                     {
                        ReportEmailHandler.EmailWebReportNotification( customReport, reportForm, sharedReportId, 1, userEmailAddress );  // No Attachments
                     }
                  }
               }
            }
            finally
            {
               customReportForm = null;
               reportForm = reportForm.DisposeObject();
            }
         }
         catch (Exception error)
         {
            // customReport stays null when loading it failed, so the log falls back to
            // "(unknown)".
            string reportName = customReport == null ? "(unknown)" : customReport.Attributes.GetAttributeValue<string>( TBrCustomReportAttribute.reportname );
            Logger.LogError(
               string.Format( "Failed to generate web report (id: {0}, name: \"{1}\") - {2}", sharedReportId, reportName, error.Message ) );
            throw;
         }
      }

      private IBrCustomReportItem GetCustomReport(string customReportName)
      {
         return TBrCustomReportDbo.GetCustomReportDbo().GetCustomReport(customReportName);
      }

      private IBrCustomReportItem GetCustomReport(int sharedReportId)
      {
         return TBrSharedReportDbo.GetSharedReportDbo().GetSharedReport(sharedReportId);
      }
      #endregion

      private void GenerateDrilldown(int sharedReportId, int textId, string detailData)
      {
         IBrCustomReportItem customReport = GetCustomReport(sharedReportId);
         TLegacySFDrilldown.CreateSfDetailPages( this, customReport, sharedReportId, textId, detailData );
      }


      #region Interface Methods

      /// <summary>
      /// Initialize the application based on the command line parameters.
      /// </summary>
      public int ModelReadyStartup()
      {
         DateTime startTime = DateTime.Now;
         int resultCode = 0;
         _generateWebViewEmails = false;

         // Check for optimization...
         bool commandLineOptimizeTemplateExport = BrGlobalVariables.GetOptionValue<bool>( TBrOptionCode.ReportGenEnableOptimization );

         // Progress notification is turned off whenever template export optimization is on.
         TBrModel.EnableProgressNotification = ! commandLineOptimizeTemplateExport;

         if ( commandLineOptimizeTemplateExport )
         {
            // Retrieve the max task count...
            int maxTaskCount = BrGlobalVariables.GetOptionValue< string, int >(
                                 TBrOptionCode.ReportGenConcurIterationCount,
                                 BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.LocalHostName) );

            Logger.LogInfo( string.Format(
                              "Report generator is started\r\n  Optimization is turned ON\r\n  Concurrent iteration max count: {0}",
                              maxTaskCount ) );
         }
         else
         {
            Logger.LogInfo("Report generator is started\r\n  Optimization is turned OFF");
         }

         // Disable modal dialogs for command-line options
         if ( ! BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.InteractiveMode) ) // avoid clobbering output with -mt
         {
            BrGlobalVariables.bDisableModalInput = true;
            BcWinGuiUtils.SetModalBypass( null );
         }

         // Read command line options related to a original target id (/OT)...
         // Command line option: reportname
         string customReportName = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.ReportName);
         // The report-name, index and shared-report-id actions are independent, and several of
         // them can run in one invocation in this order.
         if (!string.IsNullOrEmpty(customReportName))
         {
            Logger.LogInfo(string.Format("The purpose of running: to generate iterations of the report\r\n  ReportName: {0}", customReportName));
            GenerateCustomReport(customReportName);
         }


         // Check if -cri will create report index
         if ( BrGlobalVariables.GetOptionValue< bool >( TBrOptionCode.ReportIndex ) )
         {
            Logger.LogInfo( "The purpose of running: to create report index" );
            CreateIndex( );
         }

         // Command line option: shared report id (sharedreportid)
         int sharedReportId = BrGlobalVariables.GetOptionValue<int>( TBrOptionCode.SharedReportId );
         // A value of -1 means no shared report id was given.
         if ( sharedReportId != -1 )
         {
            // Read command line options related to a regenerated report (/RG)...
            // Command line option: detail page id  (detailid)
            int detailPageId = BrGlobalVariables.GetOptionValue< int >( TBrOptionCode.ReportDetailPage );

            string userEmail = BrGlobalVariables.GetOptionValue< string >( TBrOptionCode.ReportNotifyAddress );
            // Any user e-mail other than "<administrator>" sends only a notification. The
            // drill-down and regenerate paths are reached only with "<administrator>".
            if ( userEmail != "<administrator>" )
            {
               // Send the email notification
               Logger.LogInfo( string.Format( "The purpose of running: to e-mail notification\r\n  " +
                  "SharedReportId: {0}\r\n  DetailPageId:   {1}\r\n  UserAdress:     {2}", sharedReportId, detailPageId, userEmail ) );
               ReportEmailHandler.EmailWebReportNotification( GetCustomReport( sharedReportId ), null, sharedReportId, detailPageId, userEmail );
            }
            else if ( detailPageId > -1 )
            {
               // Legacy drilldown
               string drilldownString = BrGlobalVariables.GetOptionValue< string >( TBrOptionCode.ReportDetailParams );
               Logger.LogInfo( string.Format( "The purpose of running: to generate report detail page (drill down)\r\n  DetailPageId: {0}\r\n  DetailParams: {1}", detailPageId, drilldownString ) );
               GenerateDrilldown( sharedReportId, detailPageId, drilldownString );
            }
            else
            {
               // Locally single iteration for QueryBE report and request to view
               // or when 'Regenerte' action is initiated from OBLADEX to an existing iteration...
               Logger.LogInfo( string.Format( "The purpose of running: to generate single iteration (\"Regenerate\" action of OBLADEX)\r\n  SharedReportId: {0}", sharedReportId ) );
               GenerateSharedReport( sharedReportId );
            }
         }

         // resultCode is never changed from 0, so errors show up through exceptions rather than
         // this return value.
         Logger.LogInfo(string.Format("Report generator complete its work in {0}{1}.", ( DateTime.Now - startTime ).ToLoggingText(), ( resultCode != 0 ? " with errors" : string.Empty )));
         return resultCode;
      }
      #endregion
      #region Private Data
      // Should FOP generate emails for NEW web reports....
      static bool _generateWebViewEmails;
      #endregion
   }
}

/*
 * Web methods exposed to the browser that mail saved reports and dashboards, edit rows of
 * per-instance report caches, manage ignored client ranges and server groups, and store grid view
 * state in report criteria. Report-editing methods find a cached database connection by window,
 * report and instance ID, and return without doing anything when that instance is not cached. They
 * then run SQL against the cache's reportData table, in a transaction for adds and edits. Lookups
 * of clients, servers, server groups and rules, and every mail send, go through
 * ClientExecutorHolder.Holder.Client. Mail methods first resolve the saved report held for the
 * window so that its criteria, name and description are sent with the mail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Web.Security;
using AppServer.DataContracts;
using AppServer.FaultContracts;
using Newtonsoft.Json;
using Common;
using Common.Extensions;
using TormeVan.Common.SessionHelper;
using TormeVan.CommonUI;
using SharedCommon;

namespace TormeVan
{
   public partial class SelrifenUI : ScriptingWebService, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
   {
      /// <summary>
      /// Returns the mail identifier from the remote client, or Guid.Empty for the licensing
      /// rollup. The result depends on the report list: the licensing report takes its own path;
      /// exactly one report with no tile IDs is mailed as a saved report; anything else is mailed
      /// as a dashboard with one tile per report. Addresses may be separated by ',' or ';', and
      /// empty entries are dropped, so "a;b,,c" yields three recipients.
      /// </summary>
      [WebMethod(EnableSession = true)]
      public Guid SendReportByMail(Guid windowGuid, Guid[] derivedReportGuids, string instanceID, bool includeCriteria,
         bool includeReportDescription, string fileTypes, string subject, string messageBody, string addresses, string[] tileInstanceIDs,
         Guid reportDetailGuid, int includeDetailReport, EZipEmailFileLimits zipFilesWhenSizeOver)
      {
         // The licensing tabular report is matched anywhere in the array. It is mailed as a
         // license and usage rollup instead of through the saved-report path, and this branch
         // always returns Guid.Empty.
         if (derivedReportGuids.Contains(SharedCommon.Constants.ReportGUIDs.LicensingTabular))
         {
            try
            {
               // Only the second '|'-separated segment of a non-empty body is kept for the rollup.
               // The detail mail below then appends its ticket to the first segment of that
               // remaining text.
               if (messageBody != string.Empty)
                  messageBody = messageBody.Split('|')[1];
               // An ArgumentException raised here or below is logged and swallowed, so the caller
               // still receives Guid.Empty. Any other exception is logged and rethrown.
               ClientExecutorHolder.Holder.Client.EmailLicenseAndUsageRollup(fileTypes, addresses, includeCriteria,
                  includeReportDescription, subject, messageBody);
               // A value of 1 requests a second mail holding the detail report for the row
               // selected in the window.
               if (includeDetailReport == 1)
               {
                  // The saved report is looked up using the first GUID, which for this branch is
                  // not necessarily the licensing one.
                  var savedReport = GetCurrentSavedReport(windowGuid, derivedReportGuids[0], instanceID);
                  var ticket = savedReport.savedreport_guid;

                  // The saved report GUID is appended as a Ticket query parameter to the first '|'
                  // segment, and the segments are then rejoined. For example, "url|text" becomes
                  // "url&Ticket=<guid>|text".
                  var messageBodyTicket = messageBody.Split('|');
                  messageBodyTicket[0] += string.Format("&Ticket={0}", savedReport.savedreport_guid.ToString());
                  messageBody = string.Join("|", messageBodyTicket);

                  // The detail criteria are taken from the window's state for reportDetailGuid,
                  // not from the saved report.
                  var criteria = GetWindowReportCriteria(windowGuid, reportDetailGuid, instanceID, true);
                  var includeInteractiveDataFile = false;
                  // The "mru," entry is removed from the format list for the detail mail, and no
                  // interactive data file is attached.
                  fileTypes = fileTypes.Replace("mru,", "");
                  // When no subject is given, the saved report name is used. For example, an empty
                  // subject with a report named "Sales" gives "Sales (detail report for selected
                  // row)".
                  subject = (String.IsNullOrEmpty(subject) ? savedReport.savedreport_name : subject) + " (detail report for selected row)";
                  string reportName = savedReport.savedreport_name + "_detail";

                  // The detail mail reuses the main report's description, and its name is the
                  // saved report name with "_detail" appended.
                  ClientExecutorHolder.Holder.Client.MailReportDetailed(reportDetailGuid, criteria, reportName, subject, messageBody, fileTypes,
                     includeCriteria, includeReportDescription, savedReport.savedreport_description, includeInteractiveDataFile,
                     zipFilesWhenSizeOver, addresses.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries));
               }
            }
            catch (ArgumentException)
            {
               // Email settings not configured.
               global::Common.Log.Error("EmailLicenseAndUsageRollup failed because Email settings have not been properly configured.");
            }
            catch (Exception ex)
            {
               // Errors other than ArgumentException are logged with the full exception text
               // before being rethrown.
               global::Common.Log.Error("EmailLicenseAndUsageRollup failed " + ex.ToString(), ex);
               throw ex;
            }

            // Reached after success or after a swallowed ArgumentException; the rollup path never
            // returns a mail identifier.
            return Guid.Empty;
         }

         // When the setting is missing or is not "true" or "false", TryParse leaves this false, so
         // the mail carries no link to the saved report.
         bool linkToSavedReport = false;
         if (!Boolean.TryParse(ClientExecutorHolder.Holder.Client.GetConfigParam("LinkToSavedReport", false), out linkToSavedReport))
         {
            global::Common.Log.Warn("Failed to parse parameter: LinkToSavedReport. Will not include report url in email.");
         }

         // This is the single-report path; a non-null tileInstanceIDs array sends even one report
         // down the dashboard path.
         if (derivedReportGuids.Length == 1 && tileInstanceIDs == null)
         {
            Guid derivedReportGuid = derivedReportGuids[0];
            global::Entities.Reports.SavedReport savedReport = GetCurrentSavedReport(windowGuid, derivedReportGuid, instanceID);
            var ticket = savedReport.savedreport_guid;

            // The same ticket splice as in the licensing branch: the saved report GUID is added to
            // the first '|' segment of the body.
            var messageBodyTicket = messageBody.Split('|');
            messageBodyTicket[0] += string.Format("&Ticket={0}", savedReport.savedreport_guid.ToString());
            messageBody = string.Join("|", messageBodyTicket);

            // When multiple reports are enabled, the main and detail reports go out in one mail,
            // and that mail's identifier is returned.
            if (IsMultipleReportEnabled && includeDetailReport == 1)
            {
               var criteria = GetWindowReportCriteria(windowGuid, reportDetailGuid, instanceID, true);

               subject = (String.IsNullOrEmpty(subject) ? savedReport.savedreport_name : subject) + " (with detail report for selected row)";
               // The main report uses its saved criteria, while the detail report uses criteria
               // read from the window's current state.
               return ClientExecutorHolder.Holder.Client.MailReportDetailedWithDetails(derivedReportGuid, savedReport.criteria,
                  savedReport.savedreport_name, reportDetailGuid, criteria, subject, messageBody, fileTypes, includeCriteria,
                  includeReportDescription, savedReport.savedreport_description, linkToSavedReport, zipFilesWhenSizeOver,
                  addresses.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries));
            }
            else
            {
               // The main report is sent first; its identifier is the return value even when a
               // separate detail mail follows.
               var mailGuid = ClientExecutorHolder.Holder.Client.MailReportDetailed(derivedReportGuid, savedReport.criteria,
                  savedReport.savedreport_name, subject, messageBody, fileTypes, includeCriteria,
                  includeReportDescription, savedReport.savedreport_description, linkToSavedReport, zipFilesWhenSizeOver,
                  addresses.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries));

               // Without multiple-report support, the detail report goes out as a second,
               // independent mail with its own subject suffix. Unlike the licensing path, it
               // passes linkToSavedReport and does not strip "mru," from the file types.
               if (includeDetailReport == 1)
               {
                  var criteria = GetWindowReportCriteria(windowGuid, reportDetailGuid, instanceID, true);
                  subject = (String.IsNullOrEmpty(subject) ? savedReport.savedreport_name : subject) + " (detail report for selected row)";
                  string reportName = savedReport.savedreport_name + "_detail";

                  ClientExecutorHolder.Holder.Client.MailReportDetailed(reportDetailGuid, criteria, reportName, subject, messageBody, fileTypes,
                     includeCriteria, includeReportDescription, savedReport.savedreport_description, linkToSavedReport,
                     zipFilesWhenSizeOver, addresses.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries));
               }

               // The identifier of the detail mail, if one was sent, is not returned.
               return mailGuid;
            }
         }
         else
         {
            // Each derived report becomes one dashboard tile, paired by index with
            // tileInstanceIDs, so that array must be at least as long as derivedReportGuids.
            var dashboardInfo = new global::Entities.DashboardInfo();
            // The list is created from an array of nulls so that its Count equals the number of
            // reports; the indexed assignment below would fail on an empty list.
            dashboardInfo.Tiles = new List<Entities.DashboardTileInfo>(new global::Entities.DashboardTileInfo[derivedReportGuids.Length]);
            for (int i = 0; i < derivedReportGuids.Length; i++)
            {
               var tileInfo = new global::Entities.DashboardTileInfo();

               // Each tile's saved report is read from the session container with its own instance
               // ID, not with the instanceID parameter.
               var savedReport = TormeVan.Common.SessionHelper.SessionHelper.Container.GetSavedReport(windowGuid, derivedReportGuids[i], tileInstanceIDs[i]);
               tileInfo.Title = savedReport.savedreport_name;
               tileInfo.Сriteria = new global::Entities.QueryCriteria { Items = savedReport.criteria };
               tileInfo.DerivedReportTypeGuid = savedReport.reportderivedtype_guid;

               dashboardInfo.Tiles[i] = tileInfo;
            }
            // No description, criteria flag or zip limit is passed on the dashboard path; each
            // tile carries only its title, criteria and derived report type.
            return ClientExecutorHolder.Holder.Client.MailDashboardInfoDetailed(dashboardInfo, subject, messageBody, fileTypes,
               linkToSavedReport, addresses.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries));
         }
      }

      /// <summary>
      /// Flags several ignore rows for deletion in a single request. Rows stay in the cache table:
      /// each matching row gets EditState 3 and todelete 'Yes'.
      /// </summary>
      [WebMethod(EnableSession = true)]
      public void DeleteIgnoreRanges(List<string> id, Guid windowGuid, Guid reportGuid, string instanceID)
      {
         // The cache is keyed by window and report, then by instance ID. When the instance is
         // missing, the request is ignored silently.
         var cacheHolder = TormeVan.Common.SessionHelper.SessionHelper.Container.ReportCacheLite(windowGuid, reportGuid);

         if (!cacheHolder.ContainsKey(instanceID))
            return;

         // Both updates run on this one command without a transaction.
         var cmd = cacheHolder[instanceID].Value.CreateCommand();
         var userName = HttpContext.Current.User.Identity.Name;
         // The {paramIds} placeholder is handed to AddArrayParameters along with the list of IDs.
         cmd.CommandText = "UPDATE reportData SET EditState=3 WHERE clientignore_id IN ({paramIds})";
         cmd.AddArrayParameters("paramIds", id);
         cmd.ExecuteNonQuery();

         // The same placeholder is set up again because the command text is replaced.
         cmd.CommandText = "UPDATE reportData SET todelete='Yes' WHERE clientignore_id IN ({paramIds})";
         cmd.AddArrayParameters("paramIds", id);
         cmd.ExecuteNonQuery();
      }

      /// <summary>
      /// Handles jqGrid-style add, edit and delete for ignore ranges in the cached report table,
      /// choosing the action by oper. Any other oper value throws ApplicationException after the
      /// client lookups have already run.
      /// </summary>
      [WebMethod(EnableSession = true)]
      public void ProcessIgnoreRanges(
         string id, string ignorestartdatetime, string ignoreenddatetime,
         string ignoreforever, string comment, string commitdata, Guid windowGuid,
         Guid reportGuid, string instanceID, string oper)
      {
         // When the instance is not cached, the method returns before oper is checked, so even an
         // unsupported operation does nothing.
         var cacheHolder = TormeVan.Common.SessionHelper.SessionHelper.Container.ReportCacheLite(windowGuid, reportGuid);

         if (!cacheHolder.ContainsKey(instanceID))
            return;

         var cn = cacheHolder[instanceID].Value;
         var cmd = cn.CreateCommand();
         string userName = HttpContext.Current.User.Identity.Name;
         // Delete marks the row with EditState 3 and todelete 'Yes'. The @id parameter added for
         // the first statement is reused by the second.
         if (oper == "del")
         {
            cmd.CommandText = "UPDATE reportData SET EditState=3 WHERE clientignore_id=@id";
            cmd.Parameters.AddWithValue("@id", id);
            cmd.ExecuteNonQuery();

            cmd.CommandText = "UPDATE reportData SET todelete='Yes' WHERE clientignore_id=@id";
            cmd.ExecuteNonQuery();
            return;
         }

         // When ignoreforever is "Yes", the end is stored as a database NULL; otherwise the given
         // text is used, and a null value becomes an empty string.
         object endDateTime;
         if (ignoreforever == "Yes")
            endDateTime = DBNull.Value;
         else
            endDateTime = ignoreenddatetime ?? string.Empty;

         // Create client ignore records
         string[] clientIds = instanceID.Split('_');
         // Every '_'-separated part of instanceID after the first is parsed as a client ID. For
         // example, "x_12_34" gives the IDs 12 and 34 and a two-entry name array. A part that is
         // not an integer makes Int32.Parse throw.
         String[] clientFQName = new String[(clientIds.Length - 1)]; 
         for (int i = 1; i < clientIds.Length; i++)
         {
            Client ignoredClient = ClientExecutorHolder.Holder.Client.GetClientById(Int32.Parse(clientIds[i]));
            clientFQName[i - 1] = ignoredClient.Name;
         }
         // Add inserts one row per client named in instanceID, all in one multi-row INSERT, so
         // every client receives the same range, user, comment and flags.
         if (oper == "add")
         {
            using (var trans = cn.BeginTransaction())
            {
               // The shared values go in as parameters; only the generated IDs, the EditState code
               // and the client ID are written into the SQL text.
               StringBuilder sql = new StringBuilder(@"INSERT INTO reportData (todelete, clientignore_id, ignorerange_id, ignorestartdatetime, ignoreenddatetime, enteredbyusername, comment,
                    commitdata, EditState, ignoreforever, client_id, clientfqname) VALUES");
               cmd = cn.CreateCommand();
               cmd.Parameters.AddWithValue("@start", ignorestartdatetime);
               cmd.Parameters.AddWithValue("@end", endDateTime);
               cmd.Parameters.AddWithValue("@user", userName);
               cmd.Parameters.AddWithValue("@comment", comment);
               cmd.Parameters.AddWithValue("@commit", commitdata);
               cmd.Parameters.AddWithValue("@forever", ignoreforever);

               // Row IDs start at the current tick count and increase by one per row, which keeps
               // the IDs distinct within one insert.
               var newignore_id = DateTime.Now.Ticks;
               int idx = 0;
               foreach (string knownFQName in clientFQName)
               {
                  // Each VALUES tuple refers to its own @fqnameN parameter, where N matches idx,
                  // and takes the client ID from clientIds at idx + 1 because entry 0 is not a
                  // client.
                  sql.Append(String.Format(
                     "('{0}', {1}, {2}, @start, @end, @user, @comment, @commit, {3}, @forever, '{4}', @fqname{5}), ",
                     "No", newignore_id++, 0, global::Common.Enums.EEditState.Added.GetHashCode(), Int32.Parse(clientIds[idx + 1]), idx));
                  cmd.Parameters.AddWithValue("@fqname" + idx, knownFQName);
                  idx++;
               }

               // Removes the trailing ", " left after the last tuple.
               sql.Length -= 2;
               cmd.CommandText = sql.ToString();
               cmd.ExecuteNonQuery();

               // The insert runs inside the transaction started on the same connection, and is
               // only kept once it is committed here.
               trans.Commit();
            }
         }
         else if (oper == "edit")
         {
            // Edit updates the row identified by id.
            using (var trans = cn.BeginTransaction())
            {
               cmd = cn.CreateCommand();
               // EditState stays 2 when it is already 2; any other value becomes 1.
               cmd.CommandText =
                  @"UPDATE reportData SET ignorestartdatetime=@start, ignoreenddatetime=@end,
                        enteredbyusername=@user, comment=@comment, commitdata=@commit, EditState=(CASE WHEN EditState != 2 THEN 1 ELSE EditState END), ignoreforever=@forever
                        WHERE clientignore_id=@id";
               cmd.Parameters.AddWithValue("@id", id);
               cmd.Parameters.AddWithValue("@start", ignorestartdatetime);
               cmd.Parameters.AddWithValue("@end", endDateTime);
               cmd.Parameters.AddWithValue("@user", userName);
               cmd.Parameters.AddWithValue("@comment", comment);
               cmd.Parameters.AddWithValue("@commit", commitdata);
               cmd.Parameters.AddWithValue("@forever", ignoreforever);
               cmd.ExecuteNonQuery();

               // Clears a delete flag that an earlier delete may have set, so editing a row
               // cancels its pending delete.
               cmd.CommandText = "UPDATE reportData SET todelete='No' WHERE clientignore_id=@id";
               cmd.ExecuteNonQuery();

               trans.Commit();
            }
         }
         else
            throw new ApplicationException(String.Format("Operation {0} not supported", oper));
      }

      /// <summary>
      /// Converts the client's DTOs to ClientIgnore entities and sends them all in one remote call,
      /// with CommitData set to 1 on each.
      /// </summary>
      [WebMethod(EnableSession = true)]
      public void SetIgnoredClientRanges(DTO.IgnoredClientRangeDTO[] ignoredClientRanges)
      {
         // An IgnoreForever range is stored with an end of 2079-01-01. GetIgnoredClientRanges
         // treats that date, and anything later, as forever when reading back.
         var clientIgnores = ignoredClientRanges.Select(x => new global::Entities.ClientIgnore
         {
            Id = x.Id,
            ClientId = x.ClientId,
            IgnoreStartdatetime = GetDateWithOptionalTime(x.StartDate, x.StartDateTime),
            IgnoreEnddatetime = x.IgnoreForever ? (DateTime)new global::Common.Date(2079, 1, 1) : GetDateWithOptionalTime(x.EndDate, x.EndDateTime),
            OnlyIgnoreAlerting = x.OnlyIgnoreAlerting,
            Comment = x.Comment,
            EditState = x.EditState,
            CommitData = 1
         }
         ).ToArray();

         // Conversion of every DTO, including date parsing, finishes before this call, so one bad
         // date means nothing is sent.
         ClientExecutorHolder.Holder.Client.SetClientIgnores(clientIgnores);
      }

      /// <summary>
      /// Combines separate date and time strings into one DateTime, using the server culture's
      /// parsing rules.
      /// </summary>
      private DateTime GetDateWithOptionalTime(string date, string time)
      {
         // An empty date gives DateTime.MinValue. For an end date, GetIgnoredClientRanges reads
         // that value back as forever.
         if (String.IsNullOrEmpty(date))
            return DateTime.MinValue;

         DateTime result;
         // Without a time, DateTime.Parse gives midnight of that date. Text that cannot be parsed
         // throws FormatException.
         if (String.IsNullOrEmpty(time))
            result = DateTime.Parse(date);
         else
            result = DateTime.Parse(date + " " + time);

         return result;
      }

      /// <summary>
      /// Returns the ranges for the given clients, with dates split into "yyyy-MM-dd" and "HH:mm"
      /// strings that GetDateWithOptionalTime can join again.
      /// </summary>
      [WebMethod(EnableSession = true)]
      public List<DTO.IgnoredClientRangeDTO> GetIgnoredClientRanges(int[] clientIds)
      {
         global::Entities.ClientIgnore[] ignoredClients = ClientExecutorHolder.Holder.Client.GetIgnoredClientRanges(clientIds);

         return ignoredClients.Select(x =>
         {
            // An end at or after the sentinel date, or an unset end (DateTime.MinValue), is
            // reported as forever, with null end date and end time.
            bool maxDate = x.IgnoreEnddatetime >= (DateTime)new global::Common.Date(2079, 1, 1) || x.IgnoreEnddatetime == DateTime.MinValue;
            return new DTO.IgnoredClientRangeDTO
            {
               Id = x.Id,
               ClientId = x.ClientId,
               ClientName = x.ClientFqName,
               StartDate = x.IgnoreStartdatetime.ToString("yyyy-MM-dd"),
               StartDateTime = x.IgnoreStartdatetime.ToString("HH:mm"),
               EndDate = maxDate ? null : x.IgnoreEnddatetime.ToString("yyyy-MM-dd"),
               EndDateTime = maxDate ? null : x.IgnoreEnddatetime.ToString("HH:mm"),
               IgnoreForever = maxDate,
               OnlyIgnoreAlerting = x.OnlyIgnoreAlerting,
               Comment = x.Comment,
               EnteredByUsername = x.EnteredByUsername
            };
         }
         ).ToList();
      }

      /// <summary>
      /// Adds, edits or deletes target renaming rules in the cached table, keeping precedence
      /// values dense from 1 and ensuring each matching target appears in only one rule.
      /// </summary>
      [WebMethod(EnableSession = true)]
      [HtmlMethod]
      public void ProcessTargetRenaming(
          string id, string precedence, string matchingtarget, string matchtype,
          string replacementtarget, string serverfqname, string clientfqname, Guid windowGuid, Guid reportGuid, 
          string instanceID, string oper)
      {
         var cacheHolder = TormeVan.Common.SessionHelper.SessionHelper.Container.ReportCacheLite(windowGuid, reportGuid);

         if (!cacheHolder.ContainsKey(instanceID))
            return;

         var cn = cacheHolder[instanceID].Value;
         var cmd = cn.CreateCommand();
         if (oper == "del")
         {
            ReportStatus status = new ReportStatus(cn);
            // force cache update for TRules
            status.Criteria = null;

            cmd.CommandText = "UPDATE reportData SET EditState=3 WHERE targetgroup_id=@id";
            cmd.Parameters.AddWithValue("@id", id);
            cmd.ExecuteNonQuery();

            return;
         }

         // The duplicate check runs before oper is tested for add and edit, leaving out the row
         // being edited by its id.
         cmd.CommandText =
            @"SELECT COUNT(*) FROM reportData WHERE
               matchingtarget=@matchingtarget AND targetgroup_id != @id";
         cmd.Parameters.AddWithValue("@matchingtarget", matchingtarget);
         cmd.Parameters.AddWithValue("@id", id);
         var currCount = (Int64)cmd.ExecuteScalar();
         if (currCount > 0)
            throw new ApplicationException("Renaming rule for this target already exists.");

         // The requested precedence is clamped to the range 1 to row count + 1. For example, with
         // 4 rows, 0 becomes 1 and 9 becomes 5. Text that is not an integer makes Int32.Parse
         // throw.
         int prec = Int32.Parse(precedence);
         if (prec <= 0)
            prec = 1;
         else
         {
            cmd.CommandText = "SELECT COUNT(*) FROM reportData";
            currCount = (Int64)cmd.ExecuteScalar();
            if (prec > currCount + 1)
               prec = (Int32)currCount + 1;
         }

         // The client and server arguments carry numeric IDs. A numeric value is resolved to its
         // name through the remote client; any other value leaves both the ID and the name null.
         var cFQName = clientfqname;
         int cId = 0;
         int? clientId = null;

         if (Int32.TryParse(cFQName, out cId))
         {
            Client client = ClientExecutorHolder.Holder.Client.GetClientById(cId);

            clientId = cId;
            clientfqname = client.Name;
         }
         else
            clientfqname = null;
         var sFQName = serverfqname;
         int sId = 0;
         int? serverId = null;

         if (Int32.TryParse(sFQName, out sId))
         {
            global::Entities.Server server = ClientExecutorHolder.Holder.Client.GetServerById(sId);

            serverId = sId;
            serverfqname = server.FqName;
         }
         else
            serverfqname = null;

         // Resetting the status criteria here applies only to adds; edits do not reset them.
         if (oper == "add")
         {
            ReportStatus status = new ReportStatus(cn);
            // force cache update for TRules
            status.Criteria = null;

            using (var trans = cn.BeginTransaction())
            {
               cmd = cn.CreateCommand();

               // Makes room by moving every rule at or below the new slot down one place. For
               // example, inserting at 2 moves 2, 3 and 4 to 3, 4 and 5.
               cmd.CommandText = "UPDATE reportData SET precedence = precedence + 1 WHERE precedence >= " + prec;
               cmd.ExecuteNonQuery();

               // The new rule's id is the current tick count, and both moveup and movedown are
               // written as 1.
               cmd.CommandText =
                  @"
                        INSERT INTO reportData (targetgroup_id, precedence, matchingtarget, matchtype, replacementtarget,
                               server_id, serverfqname, client_id, clientfqname, EditState, moveup, movedown) " +
               String.Format(
                  "VALUES({0}, {1}, @matchingtarget, @matchtype, @replacementtarget, @server_id, @serverfqname, @client_id, @clientfqname, {2}, {3}, {4})",
                 DateTime.Now.Ticks, prec, global::Common.Enums.EEditState.Added.GetHashCode(), 1, 1);
               cmd.Parameters.AddWithValue("@matchingtarget", matchingtarget);
               cmd.Parameters.AddWithValue("@matchtype", matchtype);
               cmd.Parameters.AddWithValue("@replacementtarget", replacementtarget);
               cmd.Parameters.AddWithValue("@server_id", serverId);
               cmd.Parameters.AddWithValue("@serverfqname", serverfqname);
               cmd.Parameters.AddWithValue("@client_id", clientId);
               cmd.Parameters.AddWithValue("@clientfqname", clientfqname);

               cmd.ExecuteNonQuery();

               trans.Commit();
            }
         }
         else if (oper == "edit")
         {
            using (var trans = cn.BeginTransaction())
            {
               cmd = cn.CreateCommand();
               cmd.Parameters.AddWithValue("@id", id);
               cmd.Parameters.AddWithValue("@matchingtarget", matchingtarget);
               cmd.Parameters.AddWithValue("@matchtype", matchtype);
               cmd.Parameters.AddWithValue("@replacementtarget", replacementtarget);
               cmd.Parameters.AddWithValue("@server_id", serverId);
               cmd.Parameters.AddWithValue("@serverfqname", serverfqname);
               cmd.Parameters.AddWithValue("@client_id", clientId);
               cmd.Parameters.AddWithValue("@clientfqname", clientfqname);

               // Only the rules between the target slot and the edited rule's current precedence
               // are shifted, by +1 when moving up and by -1 when moving down. For example, moving
               // a rule from 5 to 2 shifts 2 through 5 to 3 through 6. The edited row is then set
               // to 2 by the next statement.
               cmd.CommandText = String.Format(
                  @"UPDATE reportData SET precedence = precedence + (CASE WHEN {0} <= (SELECT precedence FROM reportData WHERE targetgroup_id=@id) THEN 1 ELSE -1 END)
                        WHERE (precedence >= {0} AND precedence <= (SELECT precedence FROM reportData WHERE targetgroup_id=@id))
                        OR (precedence <= {0} AND precedence >= (SELECT precedence FROM reportData WHERE targetgroup_id=@id))",
                  prec);
               cmd.ExecuteNonQuery();

               cmd.CommandText = String.Format(
                  @"UPDATE reportData SET precedence={0}, matchingtarget=@matchingtarget,
                        matchtype=@matchtype, replacementtarget=@replacementtarget, server_id=@server_id, serverfqname=@serverfqname,
                        client_id=@client_id, clientfqname=@clientfqname, EditState=(CASE WHEN EditState != 2 THEN 1 ELSE EditState END)
                        WHERE targetgroup_id=@id", prec);
               cmd.ExecuteNonQuery();

               trans.Commit();
            }
         }
         else
            throw new ApplicationException(String.Format("Operation {0} not supported", oper));
      }

      /// <summary>
      /// Swaps an edited rule's precedence with the nearest existing rule in the requested
      /// direction, instead of shifting the rules between them.
      /// </summary>
      [WebMethod(EnableSession = true)]
      public void TargetRenamingRowEdit(
          string id, string precedence, string matchingtarget, string matchtype,
          string replacementtarget, string serverfqname, string clientfqname, Guid windowGuid, Guid reportGuid,
          string instanceID, string oper)
      {
         var cacheHolder = TormeVan.Common.SessionHelper.SessionHelper.Container.ReportCacheLite(windowGuid, reportGuid);

         if (!cacheHolder.ContainsKey(instanceID))
            return;

         var cn = cacheHolder[instanceID].Value;
         var cmd = cn.CreateCommand();

         cmd.CommandText =
            @"SELECT COUNT(*) FROM reportData WHERE
               matchingtarget=@matchingtarget AND targetgroup_id != @id";
         cmd.Parameters.AddWithValue("@matchingtarget", matchingtarget);
         cmd.Parameters.AddWithValue("@id", id);
         var currCount = (Int64)cmd.ExecuteScalar();

         if (currCount > 0)
            throw new ApplicationException("Renaming rule for this target already exists.");

         // The requested value is not clamped here; the neighbour lookup below maps it to a
         // precedence that exists.
         int prec = Int32.Parse(precedence);

         // ExecuteScalar takes the first row, so the edited rule's current precedence comes from
         // the row matching @id.
         cmd.CommandText = "SELECT precedence FROM reportData WHERE targetgroup_id=@id";
         Int64 idPrec = (Int64)cmd.ExecuteScalar();

         // Moving up (to a smaller number) picks the highest precedence at or below the target;
         // moving down picks the lowest at or above it. For example, with rules at 1, 2, 4, 6 and
         // the edited rule at 6, a request for 3 selects 2.
         if (idPrec > prec)
            cmd.CommandText = String.Format("SELECT precedence FROM reportData WHERE precedence <= '{0}' ORDER BY precedence DESC", prec);
         else
            cmd.CommandText = String.Format("SELECT precedence FROM reportData WHERE precedence >= '{0}' ORDER BY precedence", prec);

         // When no precedence exists in that direction, the request ends without any change.
         object objPrec = cmd.ExecuteScalar();
         if (objPrec == null)
            return;

         // precOld is the precedence of the rule that the edited rule will swap with.
         Int64 precOld = (Int64)objPrec;

         var cFQName = clientfqname;
         int cId = 0;
         int? clientId = null;

         if (Int32.TryParse(cFQName, out cId))
         {
            Client client = ClientExecutorHolder.Holder.Client.GetClientById(cId);

            clientId = cId;
            clientfqname = client.Name;
         }
         else
            clientfqname = null;
         var sFQName = serverfqname;
         int sId = 0;
         int? serverId = null;

         if (Int32.TryParse(sFQName, out sId))
         {
            global::Entities.Server server = ClientExecutorHolder.Holder.Client.GetServerById(sId);

            serverId = sId;
            serverfqname = server.FqName;
         }
         else
            serverfqname = null;

         if (oper == "edit")
         {
            using (var trans = cn.BeginTransaction())
            {
               cmd = cn.CreateCommand();
               cmd.CommandType = System.Data.CommandType.Text;

               // The neighbour is moved to the edited rule's old precedence first. If the edited
               // row were updated first, both rows would hold precOld and this statement would
               // change both of them.
               cmd.CommandText = String.Format(
                  @"UPDATE reportData SET precedence = {1} WHERE precedence == {0}", precOld, idPrec);
               cmd.ExecuteNonQuery();

               // The edited rule then takes the neighbour's former precedence and its new field
               // values. Its EditState is kept at 2 if already 2 and set to 1 otherwise.
               cmd.CommandText = String.Format(
                  @"UPDATE reportData SET precedence={0}, matchingtarget=@matchingtarget,
                        matchtype=@matchtype, replacementtarget=@replacementtarget, server_id=@server_id, serverfqname=@serverfqname,
                        client_id=@client_id, clientfqname=@clientfqname, EditState=(CASE WHEN EditState != 2 THEN 1 ELSE EditState END)
                        WHERE targetgroup_id=@id", precOld);
               cmd.Parameters.AddWithValue("@id", id);
               cmd.Parameters.AddWithValue("@matchingtarget", matchingtarget);
               cmd.Parameters.AddWithValue("@matchtype", matchtype);
               cmd.Parameters.AddWithValue("@replacementtarget", replacementtarget);
               cmd.Parameters.AddWithValue("@server_id", serverId);
               cmd.Parameters.AddWithValue("@serverfqname", serverfqname);
               cmd.Parameters.AddWithValue("@client_id", clientId);
               cmd.Parameters.AddWithValue("@clientfqname", clientfqname);
               cmd.ExecuteNonQuery();

               trans.Commit();
            }
         }
         else
            throw new ApplicationException(String.Format("Operation {0} not supported", oper));
      }

      /// <summary>
      /// Stores the grid's master and detail view state in the window's criteria for this report
      /// instance.
      /// </summary>
      [WebMethod(EnableSession = true)]
      public void SaveViewState(Guid windowGuid, Guid reportGuid, string instanceID, 
          string viewStateMaster, string viewStateDetail)
      {
         // The entries are written into the dictionary returned here.
         var crit = GetWindowReportCriteria(windowGuid, reportGuid, instanceID, false);
         // Only non-empty strings replace an entry, so an empty argument leaves the previously
         // saved view state in place.
         if (!string.IsNullOrEmpty(viewStateMaster))
            crit["ViewState"] = 
               new global::Entities.QueryCriteriaItem() { Name = "ViewState", IsNegated = false, Values = new List<object> { viewStateMaster } };

         if(!string.IsNullOrEmpty(viewStateDetail))
            crit["ViewStateDetail"] =
               new global::Entities.QueryCriteriaItem() { Name = "ViewStateDetail", IsNegated = false, Values = new List<object> { viewStateDetail } };

         // Also records this report GUID in the session container.
         TormeVan.Common.SessionHelper.SessionHelper.Container.DerivedReportGuid_NotWindowSafe = reportGuid; 
      }

      /// <summary>
      /// Reformats parseable date text with the application's long-time pattern. Empty input gives
      /// "", and text that cannot be parsed is returned unchanged.
      /// </summary>
      public static string FormatDateTimeValue(string input)
      {
         if (string.IsNullOrEmpty(input))
            return "";

         System.DateTime result;
         if (!System.DateTime.TryParse(input, out result))
            return input;

         return result.ToString(ApplicationConfiguration.Instance.GetGeneralDateTimePatternLongTime());
      }

      /// <summary>
      /// Reports whether the saved master view state groups by a column.
      /// </summary>
      private static bool IsCriteriaGroupedByColumn(Dictionary<string, global::Entities.QueryCriteriaItem> criteria)
      {
         bool isGrouped = false;
         if (criteria.ContainsKey("ViewState"))
         {
            // XDocument.Elements returns only the root, so this is true only when the root element
            // is ColumnsSettings and it carries a groupBy attribute. View state that is not XML
            // makes Parse throw.
            isGrouped = System.Xml.Linq.XDocument.Parse(criteria["ViewState"].Values[0] as string)
               .Elements("ColumnsSettings")
               .Where(d => d.HasAttributes && d.Attribute("groupBy") != null)
               .Any();
         }
         return isGrouped;
      }

      /// <summary>
      /// Creates a server group and returns the remote result. A blank name returns UpdateFailed
      /// without calling the remote service.
      /// </summary>
      [WebMethod(EnableSession = true)]
      public global::Common.Enums.EDBResult AddServerGroup(string serverGroupName, string serverGroupDesc)
      {
         if (String.IsNullOrWhiteSpace(serverGroupName))
         {
            return global::Common.Enums.EDBResult.UpdateFailed;
         }

         global::Entities.ServerGroup sg = new global::Entities.ServerGroup
         {
            Name = serverGroupName,
            Desc = serverGroupDesc
         };

         // Any exception from the add call comes back to the caller as NameCollision, since
         // splitting a message always yields at least one part.
         try
         {
             var result = ClientExecutorHolder.Holder.Client.AddServerGroup(ref sg);
             return result;
         }
         catch (Exception e)
         {
             string[] responses = e.Message.Split('\n');
             if (responses.Length > 0)
             {
                 return global::Common.Enums.EDBResult.NameCollision;
             }
             else
             {
                 throw;
             }
         }
      }

      /// <summary>
      /// Deletes the server groups in the grid's selected rows in one remote call.
      /// </summary>
      [WebMethod(EnableSession = true)]
      public void DeleteServerGroups(GridState grid)
      {
          List<int> idList = new List<int>();
          foreach (var item in GetSelectedRows(grid))
          {
              string name = item.GetString(item.GetOrdinal("Name"));
              int id = item.GetInt32(item.GetOrdinal("servergroup_id"));
              // Only positive IDs are collected; the resulting array may be empty.
              if (id > 0)
              {
                  idList.Add(id);
              }
          }
          ClientExecutorHolder.Holder.Client.DeleteServerGroups(idList.ToArray());
      }

      /// <summary>
      /// Renames and re-describes an existing group. A blank name returns UpdateFailed before any
      /// lookup.
      /// </summary>
      [WebMethod(EnableSession = true)]
      public global::Common.Enums.EDBResult EditServerGroup(int serverGroupId, string serverGroupName, string serverGroupDesc)
      {
          if (String.IsNullOrWhiteSpace(serverGroupName))
          {
              return global::Common.Enums.EDBResult.UpdateFailed;
          }

          // First throws InvalidOperationException when no group has this ID.
          var sg = ClientExecutorHolder.Holder.Client.GetServerGroupsByIds(new int[] { serverGroupId }).First();
          sg.Name = serverGroupName;
          sg.Desc = serverGroupDesc;

          // As with AddServerGroup, an exception from the update is reported as NameCollision.
          try
          {
             var result = ClientExecutorHolder.Holder.Client.UpdateServerGroup(sg);

             return result;
          }
          catch (Exception e)
          {
              string[] responses = e.Message.Split('\n');
              if (responses.Length > 0)
              {
                  return global::Common.Enums.EDBResult.NameCollision;
              }
              else
              {
                  throw;
              }
          }
      }

      /// <summary>
      /// Throws InvalidOperationException when no group has this ID.
      /// </summary>
      [WebMethod(EnableSession = true)]
      public global::Entities.ServerGroup GetServerGroupById(int serverGroupId)
      {
          return ClientExecutorHolder.Holder.Client.GetServerGroupsByIds(new int[] { serverGroupId }).First();
      }

      /// <summary>
      /// Returns the group's rules as JSON.
      /// </summary>
      [WebMethod(EnableSession = true)]
      public string GetRulesByGroupIdJSON(int groupId)
      {
          // The rules are sorted by EvaluationOrder before serialization, so the client receives
          // them in evaluation order.
          return JsonUtils.ToJSON(ClientExecutorHolder.Holder.Client.GetRulesByGroupId(groupId).OrderBy(x => x.EvaluationOrder).ToList(), true);
      }
   }
}

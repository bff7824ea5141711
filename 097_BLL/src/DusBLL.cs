/*
 * Wraps DusDAL operations on update servers and adds an audit-log entry after each successful
 * write. Adding, updating and enabling or disabling servers each write first, return the DAL
 * result unchanged on anything but DB_EXECUTION_SUCCESS, and audit only on success. BatchAddRDCS
 * parses CSV text, builds a new RDC record per data row with fixed defaults, and sends each
 * through AddDUSRDC. It collects error and success messages instead of stopping at the first
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DAL;
using Entities;

namespace BLL
{
    public class DusBLL
    {

        /// <summary>
        /// The audit entry records every field of the new server as a creation with no old value,
        /// with the secret masked; is_enabled is logged as "True", since true+"" formats that way.
        /// </summary>
        public static Common.Enums.EDBResult AddDUSRDC(DUS dusRDC, string userSid)
        {
            Common.Enums.EDBResult response = DAL.DusDAL.Instance.AddDUSRDC(dusRDC);
            if(response != Common.Enums.EDBResult.DB_EXECUTION_SUCCESS)
                return response;
            
            // The first server flagged IsMaster supplies the central host id; if none exists, the
            // ?. operator makes that audited value null.
            DUS masterDUS = GetDUSList().FirstOrDefault(it => it.IsMaster);
            var auditLogChanges = new List<AuditLogChange> {
                        new AuditLogChange("dbo.zinstallations.hostnode_id", "RDC Server ID", dusRDC.Id.ToString(), null),
                        new AuditLogChange("dbo.zinstallations.hostname", "RDC Server Name", dusRDC.DUSName,null),
                        new AuditLogChange("dbo.zinstallations.name", "RDC Friendly Name", dusRDC.Name,null),
                        new AuditLogChange("dbo.zinstallations.central_hostnode_id", "CDC Server ID", masterDUS?.Id.ToString(),null),
                        new AuditLogChange("dbo.zinstallations.installation_guid", "Installation GUID", dusRDC.InstallationId,null),
                        new AuditLogChange("dbo.zinstallations.dusstatus", "Status", dusRDC.DusStatus,null),
                        new AuditLogChange("dbo.zinstallations.isrdc_hostnode", "Is RDC", dusRDC.IsRdcHostnode.ToString(),null),
                        new AuditLogChange("dbo.zinstallations.rdc_secret", "RDC Secret", "**********",null),
                        new AuditLogChange("dbo.zinstallations.is_enabled", "Is RDC Enabled", true+"",null)
                    };
            AuditLogBLL.AddAuditLogEntry(userSid, Common.Enums.EAuditLogActionType.Create, Common.Enums.EAuditLogEntityType.DeviceUpdateServer, dusRDC.Id, auditLogChanges);
            return Common.Enums.EDBResult.DB_EXECUTION_SUCCESS;
        }

        /// <summary>
        /// The old record is read before the update so only fields that actually changed are
        /// audited; when nothing changed, no entry is written. The secret is logged masked on both
        /// sides.
        /// </summary>
        public static Common.Enums.EDBResult UpdateDUSRDC(DUS dusRDC, string userSid)
        {
            var dusRDCOldData = GetDUSbyHostId(dusRDC.Id);
            Common.Enums.EDBResult response = DAL.DusDAL.Instance.UpdateDUSRDC(dusRDC);

            if (response != Common.Enums.EDBResult.DB_EXECUTION_SUCCESS)
                return response;

            var auditLogChanges = new List<AuditLogChange>();
            if (dusRDC.DUSName != dusRDCOldData.DUSName) auditLogChanges.Add(new AuditLogChange("dbo.zinstallations.hostname", "RDC Server Name", dusRDC.DUSName, dusRDCOldData.DUSName));
            if (dusRDC.Name != dusRDCOldData.Name) auditLogChanges.Add(new AuditLogChange("dbo.zinstallations.name", "RDC Friendly Name", dusRDC.Name, dusRDCOldData.Name));
            if (dusRDC.RdcSecret != dusRDCOldData.RdcSecret) auditLogChanges.Add(new AuditLogChange("dbo.zinstallations.name", "RDC Secret", "**********", "**********"));
            if (auditLogChanges.Any()) AuditLogBLL.AddAuditLogEntry(userSid, Common.Enums.EAuditLogActionType.Update, Common.Enums.EAuditLogEntityType.DeviceUpdateServer, dusRDC.Id, auditLogChanges);
            
            return response;
        }

        public static DUS GetDUSbyHostId(int hostId)
        {
            return DAL.DusDAL.Instance.GetDUSbyHostId(hostId);
        }

        public static List<DUS> GetDUSList()
        {
            return DAL.DusDAL.Instance.GetDUSList();
        }

        public static List<DUS> GetDUSListForProducts(int[] productIds)
        {
            return DAL.DusDAL.Instance.GetDUSListForProducts(productIds);
        }

        public static DUS GetDUSByServerId(int serverId)
        {
            return DAL.DusDAL.Instance.GetDUSByServerId(serverId);
        }

        /// <summary>
        /// Only "PrAlert" combined with a request id of -1 takes the alert path; any other
        /// combination, including "PrAlert" with a real id, runs the scheduled action for
        /// lastRequestId.
        /// </summary>
        public static void RunScheduledActionNow(int lastRequestId, string userName, string commandType)
        {
            if (commandType == "PrAlert" && lastRequestId == -1)
            {
                DAL.DusDAL.Instance.RunAlertActionNow(userName);
            }
            else
            {
                DAL.DusDAL.Instance.RunScheduledActionNow(lastRequestId, userName);
            }
        }

        /// <summary>
        /// All hosts are toggled in one DAL call, then one audit entry is written per host, with
        /// the old value taken as the negation, e.g. enable=true logs new "True" and old "False".
        /// </summary>
        public static Common.Enums.EDBResult ToggleDUSRDC(bool enable, int[] hostIds, string userSid)
        {
            var response = DAL.DusDAL.Instance.ToggleDUSRDC(enable, hostIds);
            if (response != Common.Enums.EDBResult.DB_EXECUTION_SUCCESS)
                return response;

            foreach (int hostId in hostIds)
            {
                AuditLogBLL.AddAuditLogEntry(userSid, Common.Enums.EAuditLogActionType.Update, Common.Enums.EAuditLogEntityType.DeviceUpdateServer, hostId, 
                    new List<AuditLogChange>{ new AuditLogChange("dbo.zinstallations.is_enabled", "Is RDC Enabled",enable+"",(!enable)+"") });
            }
            return response;
        }

        /// <summary>
        /// Returns a two-element array, with error messages first and the success message second,
        /// each line ended by the br marker. Reported row numbers count the header as row 1, so the
        /// first data row appears as "Row 2".
        /// </summary>
        public static string[] BatchAddRDCS(string csvContent, string user_sid)
        {
            int rdcsAdded = 0;
            StringBuilder errorMsgs = new StringBuilder();
            StringBuilder successMsgs = new StringBuilder();
            string br = "<br \\>";
            // Splitting on both separators handles CRLF and LF-only files.
            string[] rows = csvContent.Split(new string[] { Environment.NewLine, "\n" }, StringSplitOptions.None);
            string errorMsgFormatHead = "{0}: ";

            //A minimum of 2 lines must be provided in the uploaded file. - Some place error checking is done in the client side, we decided not to add one in client side for this error check, keeping it in the Web API level only.
            int rowsLen = rows.Length;
            // Text without any line break gives a single row and is rejected; "a\n" splits into
            // two rows and passes, its empty second row is skipped, and both returned strings are
            // empty.
            if (rowsLen < 2)
                return new string[] { $"{"CSV file should have at least two rows."}{br}", string.Empty };

            //Skip header row by starting at index 1
            for (int i = 1; i < rowsLen; i++)
            {
                var tokens = Common.Utils.SplitCSVRow(rows[i]);
                int tokensLen = tokens.Length;
                // Blank lines, including a trailing newline's empty row, are skipped silently.
                if (tokensLen == 0 || (tokensLen == 1 && string.IsNullOrEmpty(tokens[0])))
                    continue;
                else if (tokensLen < 3)
                {
                    errorMsgs.Append(string.Format(errorMsgFormatHead + $" Incomplete data, each line should have three fields.{br}", $"Row {i + 1}"));
                    continue;
                }
                                
                // Every imported server starts enabled, with status "disabled", not master, as an
                // RDC host node and with a fresh installation GUID.
                var dusRDC = new DUS()
                {
                    //Defaults for add as new
                    IsEnabled = true,
                    DusStatus = "disabled",
                    IsMaster = false,
                    InstallationId = Guid.NewGuid().ToString(),
                    IsRdcHostnode = true,

                    //Items from csv
                    DUSName = tokens[0],
                    Name = tokens[1],
                    RdcSecret = Common.Crypto.AESEncryption.Encrypt(tokens[2], Common.Crypto.AESEncryption.RdcSecreyKey, true)
                };
                // A failure on one row is recorded and the loop moves on to the next row.
                try
                {
                    Common.Enums.EDBResult response = DusBLL.AddDUSRDC(dusRDC, user_sid);
                    // Results other than the four handled here add no message and are not counted
                    // as added.
                    switch (response)
                    {
                        case Common.Enums.EDBResult.DB_EXECUTION_SUCCESS:
                            rdcsAdded++;
                            break;
                        case Common.Enums.EDBResult.DB_EXECUTION_FAILURE:
                            errorMsgs.Append(string.Format("Add {0}, on row {1} failed{2}", tokens[0], i + 1, br));
                            break;
                        case Common.Enums.EDBResult.DB_NAME_COLLISION:
                            errorMsgs.Append(string.Format("Add {0}, on row {1} failed, due to name collision{2}", tokens[0], i + 1, br));
                            break;
                        case Common.Enums.EDBResult.DB_NO_PERMISSION_TO_DELETE:
                            errorMsgs.Append(string.Format("Add {0}, on row {1} failed, due to invalid permission{2}", tokens[0], i + 1, br));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    errorMsgs.Append(string.Format("Add {0}, on row {1} failed, due to {2}{3}", tokens[0], i + 1, ex, br));
                }                
            }

            // The success message appears only when at least one server was added; otherwise the
            // second element is empty.
            if (rdcsAdded > 0)
            {
                successMsgs.Append(string.Format("Successfully added {0} RDCs.{1}", rdcsAdded, br));
            }
            return new string[] { errorMsgs.ToString(), successMsgs.ToString() };
        }
    }
}

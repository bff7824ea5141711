/*
 * Shows an error-category grid and, after the wizard saves, pushes the user's category and
 * error-mapping edits to the server client. In OnInit a startup script copies the browser window's
 * guid into WindowGuid, and a handler is hooked to the wizard's RunActionAfterSaving event.
 * OnStepActivated seeds an empty saved report for the category grid and starts the grid script.
 * The after-save handler reads the per-window SQLite report caches through SessionContainer, sends
 * the changes, and then refreshes the view.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using TormeVan.Base;
using System.Data.SQLite;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
#endregion

namespace TormeVan.Controls.Wizards
{
    public partial class ErrorMappingEditor : SelrifenBaseWizardStepPageControl
    {
        #region Private

        #region Fields
        /// <summary>
        /// The category grid's report guid; the same guid and instance id are used both to seed the
        /// grid and to read its cache back.
        /// </summary>
        private static Guid errorCatReportGuid = new Guid("BFFA2BE4-0BB9-47e0-BD92-AEE6A19D22BE");
        private static string errorCatInstanceID = "ErrorCategoryTable";
        private static Guid errorMappingReportGuid = new Guid("A96CED06-32B5-4552-B440-95C45EAD3C5E");
        #endregion


        #endregion

        #region Event Handling
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Copies the client-side window guid into WindowGuid so that later postbacks can
            // locate this window's session caches.
            string startupScript = @"$('#" + WindowGuid.ClientID + @"').val($.xhrPool.windowGuid);";
            ScriptManager.RegisterStartupScript(this, this.GetType(), "WindowGuidStartupScript", startupScript, true);

            ((WizardFX)WizardReference).RunActionAfterSaving += new EventHandler<RunActionAfterSavingEventArgs>(OnRunActionAfterSaving);
        }

        #endregion

        #region Save/Load Data

        /// <summary>
        /// Each activation replaces the category grid's saved report with one having empty
        /// criteria. It then registers the script that renders the grid into ErrorMappingDiv.
        /// </summary>
        protected override void OnStepActivated()
        {
            SessionContainer.AddUpdateSavedReport(new Guid(WindowGuid.Text), errorCatReportGuid, new SavedReport()
            {
                criteria = new Dictionary<string, QueryCriteriaItem>()
            });
            string startupScript = @"Selrifen.MasterDetailJqGrid.StartupScript('" + errorCatReportGuid.ToString() + @"', '" + errorCatInstanceID +  @"', '', '" + ErrorMappingDiv.ClientID + @"',{cacheGuid:'00000000-0000-0000-0000-000000000001'});";

            ScriptManager.RegisterStartupScript(this, this.GetType(), "ErrorMappingStartupScript", startupScript, true);
        }

        #endregion

        #region Utility methods
        private void SaveUserErrorMappings()
        {
            // Without a window guid no cache can be located, so nothing is saved.
            if (string.IsNullOrEmpty(WindowGuid.Text))
            {
                return;
            }

            Guid windowGuid = new Guid(WindowGuid.Text);

            // Each entry maps a grid instance id to a pair whose Value is that instance's SQLite
            // connection.
            Dictionary<string, KeyValuePair<Guid, SQLiteConnection>> cache = SessionContainer.ReportCacheLite(windowGuid, errorCatReportGuid);
            if (cache.ContainsKey(errorCatInstanceID))
            {
                SQLiteCommand command = cache[errorCatInstanceID].Value.CreateCommand();
                // Every category row is sent through UpdateUserErrorCategory, whether or not it
                // was edited.
                command.CommandText = @"SELECT * FROM reportData";
                SQLiteDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    string categoryName = reader.GetString(reader.GetOrdinal("categoryname"));
                    int errorCategory = reader.GetInt32(reader.GetOrdinal("errorcategory"));
                    ClientExecutorHolder.Holder.Client.UpdateUserErrorCategory(errorCategory, categoryName);
                }
                reader.Close();

                // Each mapping cache entry is a detail grid. It is processed only if its saved
                // report's "errorcategory" criterion holds exactly one value, which identifies the
                // category.
                cache = SessionContainer.ReportCacheLite(windowGuid, errorMappingReportGuid);

                Dictionary<string, SavedReport> list = SessionContainer.GetSavedReports(windowGuid, errorMappingReportGuid);

                // Removals are collected here and applied after the loop, since removing keys
                // while enumerating cache.Keys would throw. cnt advances once per processed
                // instance, so unused slots stay empty.
                string[] remove = Enumerable.Repeat<string>(string.Empty, cache.Keys.Count).ToArray();
                int cnt = 0;

                foreach (string instanceID in cache.Keys)
                {
                    if (list.ContainsKey(instanceID))
                    {
                        SavedReport report = list[instanceID];

                        if (report.criteria.ContainsKey("errorcategory"))
                        {
                            QueryCriteriaItem item = report.criteria["errorcategory"];

                            if (null != item.Values && item.Values.Count == 1)
                            {
                                // The criterion value is boxed as a long; it is unboxed to long
                                // first and then narrowed to int.
                                int errorCategory = (int)((long)item.Values[0]);

                                command = cache[instanceID].Value.CreateCommand();
                                // Selects rows whose code or product differs from the original,
                                // comparing NULL as '' or 0. Rows with both codes come first, then
                                // new rows with no original code, and rows whose code was cleared
                                // come last.
                                command.CommandText = @"
                   SELECT * 
                   FROM reportData 
                   WHERE IFNULL(origerrorcode, '') != IFNULL(proprietaryerrorcode, '') OR
                       IFNULL(origproduct_id, 0) != IFNULL(product_id, 0)
                   ORDER BY 
                     CASE 
                        WHEN proprietaryerrorcode IS NULL THEN 2 
                        WHEN origerrorCode IS NULL THEN 1 
                        ELSE 0 
                    END";

                                reader = command.ExecuteReader();

                                int proprietaryErrorCodeOrdinal = reader.GetOrdinal("proprietaryerrorcode");
                                int proprietaryProductIdOrdinal = reader.GetOrdinal("product_id");
                                int originalErrorCodeOrdinal = reader.GetOrdinal("origerrorcode");
                                int originalProductIdOrdinal = reader.GetOrdinal("origproduct_id");

                                while (reader.Read())
                                {
                                    int? productId = reader.IsDBNull(proprietaryProductIdOrdinal) ? (int?)null : reader.GetInt32(proprietaryProductIdOrdinal);
                                    int? originalProductId = reader.IsDBNull(originalProductIdOrdinal) ? (int?)null : reader.GetInt32(originalProductIdOrdinal);
                                    string proprietaryErrorCode = reader.IsDBNull(proprietaryErrorCodeOrdinal) ? null : reader.GetString(proprietaryErrorCodeOrdinal);
                                    string originalErrorCode = reader.IsDBNull(originalErrorCodeOrdinal) ? null : reader.GetString(originalErrorCodeOrdinal);

                                    // A row whose code and product were both cleared but that had
                                    // originals is a deletion; every other changed row that has a
                                    // product is an update.
                                    if ((proprietaryErrorCode == null) && (productId == null) &&
                                         (originalErrorCode != null) && (originalProductId != null))
                                    {
                                        remove[cnt] = instanceID;
                                        ClientExecutorHolder.Holder.Client.DeleteUserErrorMapping(errorCategory, (int)originalProductId, originalErrorCode);
                                    }
                                    else if (productId != null)
                                    {
                                        remove[cnt] = instanceID;
                                        // Rows without a product id are skipped, since the update
                                        // needs one.
                                        ClientExecutorHolder.Holder.Client.UpdateUserErrorMapping(errorCategory, (int)productId, originalProductId, proprietaryErrorCode, originalErrorCode);
                                    }
                                }
                                reader.Close();
                                cnt++;
                            }
                        }
                    }
                }

                // Processed instances are dropped from the mapping cache only after enumeration
                // has finished.
                foreach (string instance in remove)
                {
                    if ((!string.IsNullOrEmpty(instance)) && (cache.Keys.Contains(instance)))
                    {
                        cache.Remove(instance);
                    }
                }
            }
        }

        private void OnRunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            // The mappings are saved before the view is refreshed, so the refresh reflects the
            // saved state.
            SaveUserErrorMappings();
            WizardFX.RefreshView(this);
        }
        #endregion
    }
}

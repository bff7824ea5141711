/*
 * Lets a wizard step move one or more saved reports to a new owner and, optionally, change their
 * access setting. On each load the control clears its message box, reads the report ids and
 * current owners from the wizard parameters, reads the chosen access value and owner, then fills
 * the owner list and preselects the most common current owner. When the wizard stores the step,
 * the ids, owner id and access value go to ReAssignSaveReportsOwner. Its integer result becomes a
 * message that is thrown or, when it holds only warnings on a FramePage, shown as a page warning.
 */
using TormeVan.PelroRix;
using TormeVan.Base;
using TormeVan.Common;
using TormeVan.CommonUI;

using Common;

using System;
using System.Collections.Generic;
using System.Linq;

namespace TormeVan.Controls.Wizards {
    /// <summary>
    /// Provides UI to take user input for Re-assigning the saved report owner
    /// </summary>
    public partial class ReAssignSavedReportOwnerControl : SelrifenBaseWizardStepPageControl {

        /// <summary>
        /// Key read from each wizard parameter set to get the saved report id; GetSavedReports also
        /// reads the "Owned By" key from the same set.
        /// </summary>
        private const string AlternateParameterName = "savedreport_id"; // alternate name for parameter

        /// <summary>
        /// One selected report: its id and the owner name it had when the wizard was opened, used
        /// to pick the default owner.
        /// </summary>
        public class SaveReportDatum
        {
            public int Id { get; set; }
            public string OwnedBy { get; set;}
        };

        /// <summary>
        /// Rebuilt from the wizard parameters on every load; null only when the wizard has no
        /// parameters at all.
        /// </summary>
        private List<SaveReportDatum> savedReports = null;
        /// <summary>
        /// Null means keep each report's access as it is; otherwise the value of the chosen access
        /// radio item.
        /// </summary>
        private int? accessSelection = null;
        /// <summary>
        /// -1 means no owner was chosen; otherwise the id bound to the selected OwnerList item.
        /// </summary>
        private int webUserId;

        /// <summary>
        /// Handles window loading.  When Page loads, retrieve the data used in the form and assign it to container
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e) {
            // The message is cleared first because LoadReport and StoreDataToContainer only append
            // to it.
            ResetErrorMessage();
            GetUserInput();
            // GetUserInput must run before LoadReport, since LoadReport uses savedReports to pick
            // the default owner.
            LoadReport();
        }

        /// <summary>
        /// Store the setting to the Data Container class
        /// </summary>
        public override void StoreDataToContainer() {
            // -1 is the value GetUserInput leaves when OwnerList has no selection that parses as
            // an integer.
            if (webUserId == -1) {
                 ErrorMessage.Text += "To re-assign report, please select a user";
                 ErrorMessage.Visible = true;   
            }
            
            ReAssignSavedReportOwner();
        }

        /// <summary>
        /// Reset the Error message to empty
        /// </summary>
        private void ResetErrorMessage() {
            ErrorMessage.Text = string.Empty;
        }

        private enum AccessSettings { Private = -1, Administrator = 0, Operator = 1, Everyone = 3};

        /// <summary>
        /// Get user inputs from accompanying windows controls ans assign values to service accessible containers.
        /// </summary>
        private void GetUserInput() {

            savedReports = GetSavedReports();

            int arg;
            // The selection is applied only when an item is selected and its value parses;
            // otherwise accessSelection keeps its null default.
            if (accessSettings.SelectedIndex != -1 && int.TryParse(accessSettings.SelectedValue, out arg)) {
                accessSelection = arg;
            }

            // GetValueOrDefault turns a null selection into 0, so only an explicit -2 item value
            // is cleared here; Administrator (0) is left untouched.
            if (accessSelection.GetValueOrDefault() == -2) {
                accessSelection = null; //use null for as is
            }

            // Reset before reading so that an unselected or unparsable owner leaves -1.
            webUserId = -1;
            if (OwnerList.SelectedIndex != -1 && int.TryParse(OwnerList.SelectedValue, out arg)) {
                webUserId = arg;
            }
        }


        /// <summary>
        /// Load reports data into the spans
        /// </summary>
        private void LoadReport() {
            // Users with a null or empty Group are not offered as owners.
            UserEntity[] webUsers = GetWebUser().Where(user => !string.IsNullOrEmpty(user.Group)).ToArray();
            OwnerList.DataSource = webUsers;
            OwnerList.DataBind();

            if (savedReports == null || savedReports.Count == 0) {
                // This assignment replaces any earlier text, while the no-user message below is
                // appended.
                ErrorMessage.Text = "No saved report id selected";
            }           

            if (webUsers == null || webUsers.Length == 0) {
                ErrorMessage.Text += "No web user found";
            } else if (savedReports != null && savedReports.Count > 0) {
                //determine default 
                var defaultOwner = savedReports.GroupBy(r => r.OwnedBy)
                                                .Select(gr => new { OwnedBy = gr.Key, NumReports = gr.Count() })
                                                .OrderByDescending(owners => owners.NumReports)
                                            .First().OwnedBy;

                //set default

                int defaultOwnerIdex = webUsers.FirstIndexOf(u => u.Name == defaultOwner);
                // The default is the owner holding the most selected reports; for owners A, B, A
                // it is A with 2, and on a tie the owner seen first wins. If that name is not in
                // the user list, the negative index is raised to 0, which selects the first user.
                OwnerList.SelectedIndex = Math.Max(0, defaultOwnerIdex); ;
            }
        }

        /// <summary>
        /// Get web user
        /// </summary>
        private UserEntity[] GetWebUser() {
            return ClientExecutorHolder.Holder.Client.GetUserList();
        }

        /// <summary>
        /// Passing user input to Web Service for re-assign saved report's owner.
        /// </summary>
        private void ReAssignSavedReportOwner() {

            // A null list means the wizard had no parameters; an empty list is still sent on.
            if (savedReports == null) {
                throw new BaseUIException("No saved report id selected");
            }

            var reportIds = savedReports.Select(r => r.Id).ToArray();

            // Together these match results from -512 (0xFFFFFE00) to -257: the top 24 bits must be
            // the warning pattern, and the low bits carry flags. For example -509 is -512 with
            // bits 1 and 2 set, which yields two warnings.
            const long warningMask = 0xFFFFFF00;
            const long warningCode = 0xFFFFFE00;

            int resultCode = ClientExecutorHolder.Holder.Client.ReAssignSaveReportsOwner(reportIds, this.webUserId, this.accessSelection);
            // 0 means full success, and nothing is shown.
            if (resultCode != 0) {
                string errorMessage = "";
                bool throwException = true;

                switch (resultCode) {
                    case -100:
                        errorMessage = "Selected user is not valid.";
                        break;
                    case -200:
                        errorMessage = "Selected access setting is not valid.";
                        break;
                    case -201:
                        errorMessage = "Selected access setting is not valid for the specified user.";
                        break;
                    default:
                        //check for bit masks for reasons update wasn't complete
                        if ((resultCode & warningMask) == warningCode) {
                            var warnings = new List<string>(5);

                            // Only the three lowest bits have a meaning; -504 (bit 8 only) falls
                            // into the unknown-warning case below.
                            if ((resultCode & 1) != 0) {
                                warnings.Add("Access was not changed on global default reports.");
                            }
                            if ((resultCode & 2) != 0) {
                                warnings.Add("Access was not changed on reports that would generate a duplicate name.");
                            }
                            if ((resultCode & 4) != 0) {
                                warnings.Add("User was not changed on reports that the user is not allowed access to.");
                            }

                            switch (warnings.Count) {
                                case 0:
                                    errorMessage = string.Format("Unknown warning code: {0}", resultCode);
                                    break;
                                case 1:
                                    // A single warning is shown without an exception when the page
                                    // allows it.
                                    throwException = false;
                                    errorMessage = warnings.First();
                                    break;
                                default:
                                    //mulitple warnings
                                    throwException = false;
                                    // Several warnings are joined into an HTML bullet list, for
                                    // example two flags give two list items.
                                    errorMessage = "<ul><li>" + String.Join("</li><li>", warnings) + "</li></ul>";
                                    break;
                            }
                        } else {
                            //Unknown
                            errorMessage = string.Format("Failed to re-assign saved report owner with error code: {0}", resultCode);
                        }
                        break;
                }

            
                // The text is appended even when an exception follows.
                ErrorMessage.Text += errorMessage;

                // Hard errors and unknown codes always throw, and so do warnings when the host
                // page is not a FramePage, since only a FramePage can show a warning.
                if (throwException || !(Page is FramePage)) {
                    throw new BaseUIException(errorMessage);
                }

                var framePage = Page as FramePage;
                framePage.WarningMessage = errorMessage;
            }
        }

        /// <summary>
        /// Get the saved reports from the wizard controller
        /// </summary>
        private List<SaveReportDatum> GetSavedReports() {

            List<SaveReportDatum> reportData = null;

            if (WizardReference.Params != null) {

                // Each wizard parameter set becomes one entry. Sets whose id converts below 0,
                // with -1 passed as the fallback, are dropped, so a bad id removes the report
                // rather than failing.
                var reportOwners = WizardReference.Params.Select(p => new SaveReportDatum {
                    Id = Utils.ToInt(p.Parameters[AlternateParameterName], -1),
                     OwnedBy = p.Parameters["Owned By"]
                }).Where(r => r.Id >= 0);

                reportData = reportOwners.ToList();
            }

            // Null when the wizard has no parameters; LoadReport reports that case, but
            // ReAssignSavedReportOwner rejects it with a message.
            return reportData;
        }

    }
}

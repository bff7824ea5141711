/*
 * Lets the user pick one value for a single named criterion from a lookup list requested from the
 * client by CriteriaName. BindCriteria binds that list, then restores a saved selection.
 * PopulateCriteriaItems stores the current selection under CriteriaName, as an int when the list
 * uses Ids as values and as the selected string otherwise.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Linq;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using Resources;


namespace TormeVan.Controls.CriteriaControls
{
    /// <summary>
    /// Criteria selector control. Directory is taken from database.
    /// </summary>
    public partial class DropDownSelectorCriteriaControl : BaseCriteriaControl
    {
        #region |     Overrides     |

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        #endregion |     Overrides     |

        #region |     Public Methods     |

        /// <summary>
        /// Populates the criteria items.
        /// </summary>
        public override void PopulateCriteriaItems(bool openSavedReport)
        {
            this.CriteriaItems = new Dictionary<string, QueryCriteriaItem>();
            QueryCriteriaItem item = new QueryCriteriaItem();

            // The value type follows the field chosen in LoadDirectory. With "Id" the selection is
            // parsed, and int.Parse throws if nothing parseable is selected.
            item.Values = new List<object>(this.CriteriaControlValue.DataValueField == "Id" ? new object[] { int.Parse(this.CriteriaControlValue.SelectedValue) } : new object[] { this.CriteriaControlValue.SelectedValue });
            item.Name = this.CriteriaName;
            this.CriteriaItems.Add(this.CriteriaName, item);
        }

        /// <summary>
        /// Loads the directory.
        /// </summary>
        public void LoadDirectory()
        {
            LookupItem[] lookupItems = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems(this.CriteriaName, string.Empty, string.Empty, null);

            this.CriteriaControlValue.DataSource = lookupItems;
            // Ids are used as values only if at least one lookup item has a positive Id; if every
            // Id is zero or less, the names serve as values.
            this.CriteriaControlValue.DataValueField = lookupItems.Any(item => item.Id > 0) ? "Id" : "Name";
            this.CriteriaControlValue.DataTextField = "Name";
            // Old items and the old selection are cleared before binding, so a rebind neither
            // keeps stale entries nor tries to reselect a value that is gone.
            this.CriteriaControlValue.Items.Clear();
            this.CriteriaControlValue.SelectedValue = null;
            this.CriteriaControlValue.DataBind();
        }

        /// <summary>
        /// Loads the criteria.
        /// </summary>
        public override void LoadCriteria()
        {
            if (this.CriteriaItems != null && this.CriteriaItems.Count > 0 && CriteriaItems.ContainsKey(this.CriteriaName) && CriteriaItems[this.CriteriaName].Values != null)
            {
                // The first value whose text is non-empty is taken as the selection; if none
                // qualifies, the list keeps its bound default.
                var values = CriteriaItems[this.CriteriaName].Values.ToList().Find(item => !string.IsNullOrEmpty(item.ToString()));
                if (values != null)
                    this.CriteriaControlValue.SelectedValue = values.ToString();
            }
        }

        /// <summary>
        /// Binds the criteria.
        /// </summary>
        public override void BindCriteria()
        {
            // The list is bound before LoadCriteria, so the saved value can be matched against
            // existing items.
            this.LoadDirectory();
            this.LoadCriteria();
        }

        #endregion |     Public Methods     |
    }
}

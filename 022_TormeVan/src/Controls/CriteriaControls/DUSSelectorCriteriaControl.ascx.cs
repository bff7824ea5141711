using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using Resources;

namespace TormeVan.Controls.CriteriaControls
{
    /// <summary>
    /// Criteria selector control. Directory is taken from database.
    /// </summary>
    public partial class DUSSelectorCriteriaControl : BaseCriteriaControl
    {
        #region |     Overrides     |

        /// <summary>
        /// Initializes the <see cref="T:System.Web.UI.UserControl"/> object.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // The list is bound in OnInit, before view state loads, so it is rebuilt on every
            // request including postbacks.
            this.BindDUSList();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #endregion |     Overrides     |

        #region |     Private Methods     |

        /// <summary>
        /// Binds the Management Server list.
        /// </summary>
        private void BindDUSList()
        {
            // Each DUS is shown by DUSName and identified by Id.
            DUS[] dusList = ClientExecutorHolder.Holder.Client.GetDUSList();
            sourceList.DataSource = dusList;
            sourceList.DataTextField = "DUSName";
            sourceList.DataValueField = "Id";
            sourceList.DataBind();
        }
        #endregion |     Private Methods     |

        #region |     Public Methods     |

        /// <summary>
        /// Populates the criteria items.
        /// </summary>
        public override void PopulateCriteriaItems(bool openSavedReport)
        {
            this.CriteriaItems = new System.Collections.Generic.Dictionary<string, QueryCriteriaItem>();
            int dusId;
            if (int.TryParse(this.sourceList.SelectedValue, out dusId))
                this.CriteriaItems.Add(this.CriteriaName, new QueryCriteriaItem { Name = this.CriteriaName, Values = new System.Collections.Generic.List<object> { dusId } });
        }

        /// <summary>
        /// Loads the criteria: the data collector chosen, selected once the list is bound (OnInit).
        /// </summary>
        public override void LoadCriteria()
        {
            if (this.CriteriaItems != null && this.CriteriaItems.ContainsKey(this.CriteriaName) && this.CriteriaItems[this.CriteriaName].Values != null
                && this.CriteriaItems[this.CriteriaName].Values.Count > 0 && this.CriteriaItems[this.CriteriaName].Values[0] is int)
                this.sourceList.SelectedValue = this.CriteriaItems[this.CriteriaName].Values[0].ToString();
        }

        /// <summary>
        /// Binds the criteria.
        /// </summary>
        public override void BindCriteria()
        {
            this.LoadCriteria();
        }

        #endregion |     Public Methods     |
    }
}

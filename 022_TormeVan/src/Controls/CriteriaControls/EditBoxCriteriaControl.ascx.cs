using System;
using System.Web.UI;
using System.Collections.Generic;
using System.Linq;
using TormeVan.PelroRix;
using Resources;
using TormeVan.Common;
using System.Web.UI.HtmlControls;


namespace TormeVan.Controls.CriteriaControls
{
    /// <summary>
    /// Criteria selector control. Directory is taken from database.
    /// </summary>
    public partial class EditBoxCriteriaControl : BaseCriteriaControl
    {
        #region |     Public Property     |

        /// <summary>
        /// Gets a value indicating whether this instance is text filter.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is text filter; otherwise, <c>false</c>.
        /// </value>
        public override bool IsTextFilter
        {
            get
            {
                // Always true, so every item this control builds is marked as a text filter.
                return true;
            }
        }
        #endregion |     Public Property     |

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

            // Keys other than ValueAlias and "ExcludeValue" still produce an item, with an empty
            // text value.
            foreach (string key in this.CriteriaKeyNamePairs.Keys)
            {
                string criteriaTextValue = string.Empty;
                string criteriaName = string.Empty;
                if (!string.IsNullOrEmpty(key))
                {
                    switch (key)
                    {
                        case ValueAlias:
                            criteriaTextValue = this.CriteriaControlValue.Text;
                            break;

                        case "ExcludeValue":
                            criteriaTextValue = this.ExcludeCriteriaValue.Text;
                            break;
                    }
                    criteriaName = this.CriteriaKeyNamePairs[key];
                    if (!string.IsNullOrEmpty(criteriaName))
                    {
                        // Values are trimmed at both ends; an empty box yields an empty string,
                        // not null.
                        if (!string.IsNullOrEmpty(criteriaTextValue))
                            criteriaTextValue = criteriaTextValue.Trim(); //ignoring spaces from both ends

                        QueryCriteriaItem queryCriteriaItem = new QueryCriteriaItem();
                        queryCriteriaItem.Values = new List<object> { criteriaTextValue };
                        queryCriteriaItem.Name = criteriaName;
                        queryCriteriaItem.IsTextFilter = this.IsTextFilter;
                        queryCriteriaItem.UseCsv = UseCsv;
                        // Add throws if two keys map to the same criteria name.
                        this.CriteriaItems.Add(criteriaName, queryCriteriaItem);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the criteria item value.
        /// </summary>
        /// <param name="criteriaName">Name of the criteria.</param>
        /// <returns></returns>
        private string GetCriteriaItemValue(string criteriaName)
        {
            string criteriaItemValue = string.Empty;
            if (!string.IsNullOrEmpty(criteriaName) && this.CriteriaItems != null
                && this.CriteriaItems.Count > 0 && this.CriteriaItems.ContainsKey(criteriaName)
                && this.CriteriaItems[criteriaName].Values != null)
            {
                // Only the last value survives, so with several saved values the box shows the
                // final one.
                this.CriteriaItems[criteriaName].Values.ToList().ForEach(item => criteriaItemValue = item.ToString());
            }
            return criteriaItemValue;
        }

        /// <summary>
        /// Loads the criteria as per the key value pair.
        /// </summary>
        public override void LoadCriteria()
        {
            if (this.CriteriaKeyNamePairs != null)
            {
                foreach (string key in this.CriteriaKeyNamePairs.Keys)
                {
                    if (!string.IsNullOrEmpty(key))
                    {
                        switch (key)
                        {
                            case ValueAlias:
                                
                                    // A container is shown only when its key is configured;
                                    // otherwise it keeps its markup visibility.
                                    IncludeContainer.Visible = true;
                                    this.CriteriaControlValue.Text = GetCriteriaItemValue(this.CriteriaKeyNamePairs[key]);
                                continue;

                            case "ExcludeValue":
                                    ExcludeContainer.Visible = true;
                                    this.ExcludeCriteriaValue.Text = GetCriteriaItemValue(this.CriteriaKeyNamePairs[key]);
                                continue;
                        }
                    }
                }
            }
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

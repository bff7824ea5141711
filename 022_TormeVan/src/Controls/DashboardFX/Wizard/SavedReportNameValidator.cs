using System;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TormeVan.Controls.DashboardFX.Wizard
{
    /// <summary>
    /// Validator for a tile's new report name; a name clashes when another tile in the same
    /// settings already creates a new report under that name.
    /// </summary>
    [ToolboxData("<{0}:SavedReportNameValidator runat=\"server\" ></{0}:SavedReportNameValidator>")]
    public class SavedReportNameValidator : BaseValidator
    {
        public DashboardSettings Settings { get; set; }
        public int TileIndex { get; set; }
        public RadioButtonList Accessibility { get; set; }
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            ErrorMessage = "* " + Resources.Texts.Duplicate_Report_Name;
            // It validates on the server alone: it has no client evaluation function, which Mono's validation script calls
            // for every validator of the page, so the wizard's Next and step links would never post back.
            EnableClientScript = false;
        }

        protected override bool EvaluateIsValid()
        {
            return true;
        }

        /// <summary>
        /// Returns false only when a different tile index has CreateNew set with an equal name; the
        /// current tile is skipped so it never clashes with itself. Null or empty settings count as
        /// valid.
        /// </summary>
        protected bool CheckFromEntered(string name)
        {
            if (Settings != null &&
                Settings.TilesSettings != null &&
                Settings.TilesSettings.Count > 0)
            {
                foreach (var item in Settings.TilesSettings)
                {
                    if (item.Key != TileIndex && item.Value.CreateNew && item.Value.ReportName == name)
                    {
                        return false;
                    }
                }
            }    
            return true;
        }
    }
}

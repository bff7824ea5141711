/*
 * Event data carrying, in the openSavedReport flag, whether a saved report is being opened.
 */
using System;
using System.Web;

namespace TormeVan.Controls.CriteriaControls
{
    public class ReportEventArgs : EventArgs
    {
        public bool openSavedReport;
        public ReportEventArgs(bool openSavedReport)
        {
            this.openSavedReport = openSavedReport;
        }
    }
}

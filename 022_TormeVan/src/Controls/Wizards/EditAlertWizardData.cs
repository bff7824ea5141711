/*
 * Holds the alert being edited across the steps of an alert-editing wizard: the config, its
 * report, the entered texts and the ticket key/value input.
 */
#region Usings
using System.Collections.Generic;
using TormeVan.PelroRix;
#endregion

namespace TormeVan.Controls.Wizards
{
    public class EditAlertWizardData
    {
        public int AlertConfigId;
        public AlertConfig AlertConfig;
        public SavedReport SavedReport;
        public Report Report;
        public string AlertNameText;
        public string AlertEmailsText;
        public string AlertEmailMessageText;
        public List<KeyValuePair<string, string>> TicketUserInput = new List<KeyValuePair<string, string>>();

        public bool IsEmpty()
        {
            // True only when none of the three object references is set; the id, texts and ticket
            // list are not checked.
            return AlertConfig == null && SavedReport == null && Report == null;
        }
    }
}

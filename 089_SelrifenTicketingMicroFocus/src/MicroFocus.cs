/*
 * Holds an incident as the MicroFocus service returns it and flattens it into a dictionary keyed
 * by the field names of the common ticket result. MicroFocus only wraps a single
 * IncidentMicroFocus. ToIncidentResult copies the incident's string fields, derives an Active flag
 * from the status text and joins the multi-line text arrays, so a caller can serialize the
 * dictionary and read it back into a shared response model.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.Ticketing.MicroFocus
{
    public class MicroFocus
    {
        public MicroFocus()
        {
        }

        public IncidentMicroFocus Incident { get; set; }
    }

    public class IncidentMicroFocus
    {
        private const string TicketResolved = "RESOLVED";
        private const string TicketClosed = "CLOSED";

        private const string TicketResolvedSPANISH = "RESUELTO";
        private const string TicketClosedSPANISH = "CERRADO";

        public IncidentMicroFocus() { }

        public string Area { get; set; }
        public string Assignee { get; set; }
        public string AssignmentGroup { get; set; }
        public string Category { get; set; }
        public string[] Description { get; set; }
        public string Impact { get; set; }
        public string IncidentID { get; set; }
        public string OpenTime { get; set; }
        public string OpenedBy { get; set; }
        public string Phase { get; set; }
        public string Service { get; set; }
        public string Status { get; set; }
        public string Subarea { get; set; }
        public string Title { get; set; }
        public string UpdatedBy { get; set; }
        public string UpdatedTime { get; set; }
        public string Urgency { get; set; }
        public string ClosureCode { get; set; }
        public string[] Solution { get; set; }
        public string ClosedTime { get; set; }

        public Dictionary<string, object> ToIncidentResult()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            // Sys_id and Number both carry the same IncidentID, since the incident has no separate
            // system id.
            result.Add("Sys_id", IncidentID);
            result.Add("Number", IncidentID);
            result.Add("State", Status);
            // Active is "False" when the upper-cased status contains RESOLVED, CLOSED, RESUELTO or
            // CERRADO anywhere, so "Resuelto por usuario" and "CLOSED-DUPLICATE" both count as
            // inactive; the value is the string "True" or "False", not a bool.
            result.Add("Active", 
                (Status.ToUpper().Contains(TicketResolved) || Status.ToUpper().Contains(TicketResolvedSPANISH) || 
                Status.ToUpper().Contains(TicketClosed) || Status.ToUpper().Contains(TicketClosedSPANISH))
                ? "False" : "True");
            result.Add("Opened_at", OpenTime);
            result.Add("Sys_updated_on", UpdatedTime);
            result.Add("LastChangeTime", UpdatedTime);
            // Priority is a fixed 1 whatever the incident says, and Impact feeds both the Impact
            // and Severity keys.
            result.Add("Priority", 1);
            result.Add("Impact", Impact);
            result.Add("Severity", Impact);
            result.Add("Urgency", Urgency);
            result.Add("Category", Category);
            result.Add("assignment_group.name", AssignmentGroup);
            result.Add("assigned_to.last_name", Assignee);
            result.Add("Close_code", ClosureCode);
            result.Add("Resolved_at", ClosedTime);
            result.Add("Short_description", Title);

            if (Solution == null)
            {
                result.Add("Close_notes", string.Empty);
            }
            else
            {
                // Only the first line of Solution becomes the close notes; any later lines are
                // dropped.
                result.Add("Close_notes", Solution[0]);
            }

            if (Description == null)
            {
                result.Add("Description", string.Empty);
            }
            else
            {
                // Each non-null line is followed by a newline, so ["a", null, "b"] gives "a\nb\n",
                // trailing newline included, while null entries leave no blank line.
                string descriptionValue = string.Empty;
                foreach (string value in Description)
                {
                    if (value != null)
                        descriptionValue = descriptionValue + value + "\n";
                }

                result.Add("Description", descriptionValue);
            }

            return result;
        }
    }
}

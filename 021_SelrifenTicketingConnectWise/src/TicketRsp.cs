/*
 * Turns a ticket JSON response into the shared Incident model and reads the error details of a
 * failed response. TicketRsp holds the ticket fields, the nested status, priority and metadata
 * objects, and the error fields from the same payload. ToIncident copies the id, status name,
 * priority id and timestamps. It then asks StatusRsp.IsResolved, with the caller's configured
 * closing states, whether to mark the incident resolved and inactive. TicketNotFound and
 * GetErrorMessage only read the error fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.Ticketing.Common;
using Newtonsoft.Json;

namespace Selrifen.Ticketing.ConnectWise
{
    public class TicketRsp : ITicketingSystemCanonicalIncidentReponse
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("summary")]
        public string Summary { get; set; }

        [JsonProperty("recordType")]
        public string RecordType { get; set; }

        [JsonProperty("status")]
        public StatusRsp Status { get; set; }

        [JsonProperty("priority")]
        public PriorityRsp Priority { get; set; }

        [JsonProperty("severity",NullValueHandling =NullValueHandling.Ignore)]
        public string Severity { get; set; }

        [JsonProperty("impact", NullValueHandling = NullValueHandling.Ignore)]
        public string Impact { get; set; }

        [JsonProperty("board", NullValueHandling = NullValueHandling.Ignore)]
        public DetailRsp Board { get; set; }

        [JsonProperty("team", NullValueHandling = NullValueHandling.Ignore)]
        public DetailRsp Team { get; set; }

        [JsonProperty("company")]
        public CompanyRsp Company { get; set; }

        [JsonProperty("_info")]
        public InfoRsp Info { get; set; }

        [JsonProperty("dateResolved",NullValueHandling=NullValueHandling.Ignore)]
        public DateTime? DateResolved { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("errors")]
        public ErrorMessages[] Errors { get; set; }

        public bool TicketNotFound()
        {
            // The check is case-sensitive and needs "NotFound" somewhere in Code, so a null or
            // empty code always means the ticket was found.
            return !string.IsNullOrEmpty(Code) && Code.Contains("NotFound");
        }

        public Incident ToIncident(List<string> statesToClose, string closedStatus)
        {
            Incident incident = new Incident();
            // The numeric id serves as both identifiers, so ticket 1042 yields "1042" for Sys_id
            // and Number.
            incident.Sys_id = Id.ToString();
            incident.Number = Id.ToString();

            // Set State
            incident.State = Status==null?string.Empty:Status.Name;
            // Active starts true and is cleared only in the resolved branch below.
            incident.Active = true;

            // Opened / updated on
            if (Info != null)
            {
                // DateEntered.ToString() follows the current culture's format. When Info is null,
                // neither timestamp is set here.
                incident.Opened_at = Info == null ? string.Empty : Info.DateEntered.ToString();
                incident.Sys_updated_on = Info == null ? DateTime.Now : Info.LastUpdated;
            }

            // Priority, Severity & Impact - severity and impact use fixed integer values
            incident.Priority = Priority==null ? 0 : Priority.Id;
            // The Severity and Impact strings from the response are not read.
            incident.Severity = 1;
            incident.Impact = 1;

            // Category
            incident.Category = RecordType == null ? string.Empty : RecordType;

            // Close code
            incident.Close_code = string.Empty;

            // Resolved at & active
            if (Info != null && Status != null && Status.IsResolved(statesToClose,closedStatus))
            {
                // The last-update time stands in for the resolve time; DateResolved is not read.
                incident.Resolved_at = Info.LastUpdated;
                incident.Active = false;
            }

            incident.Short_description = Summary;

            return incident;
        }

        public string GetErrorMessage()
        {
            string messageToReturn = Message;
            // A null Errors array counts as empty, so the result is then just Message. With
            // Message "Invalid" and one error (Field "summary", Message "required") the result is
            // "Invalid" followed by "summary\nrequired\n", with no separator after Message.
            foreach (ErrorMessages message in Errors ?? new ErrorMessages[0])
            {
                messageToReturn += message.Field + "\n" + message.Message + "\n";
            }
            return messageToReturn;
        }
    }

    public class DetailRsp
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class StatusRsp
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        public bool IsResolved(List<string> statesToClose, string closedStatus)
        {
            // The built-in names are lowercase and rebuilt on each call, so configured additions
            // never carry over between calls.
            List<string> states = new List<string>() { "closed","resolved","terminé","terminado","cerrado","resuelto" };
                if (!string.IsNullOrEmpty(closedStatus))
                {
                    // Configured closing states are comma-separated and lowercased; each entry is
                    // trimmed when compared, so "Closed, Done" matches "done".
                    states.AddRange(closedStatus.ToLower().Split(',').ToList());
                }
                if (statesToClose?.Count() > 0)
                {
                    // These entries are trimmed at comparison but not lowercased, so an entry such
                    // as "Done" never matches the lowercased name.
                    states.AddRange(statesToClose);
                }

            // Substring match: a status name counts as resolved when it holds any listed state,
            // so ">Closed" and "Closed - Resolved" match "closed", while a fragment such as
            // "close" or an empty name matches none. Empty entries and the configured state ids
            // (digits only) match no name. A null Name throws here.
            return states.Any(x => !x.Trim().All(char.IsDigit) && Name.ToLower().Contains(x.Trim()));
        }
    }

    /// <summary>
    /// Ticket metadata from "_info". Its dates are not nullable, so a missing value deserializes to
    /// DateTime.MinValue.
    /// </summary>
    public class InfoRsp
    {
        [JsonProperty("lastUpdated")]
        public DateTime LastUpdated { get; set; }

        [JsonProperty("updatedBy")]
        public string UpdatedBy { get; set; }

        [JsonProperty("dateEntered")]
        public DateTime DateEntered { get; set; }

        [JsonProperty("enteredBy")]
        public string EnteredBy { get; set; }

    }

    /// <summary>
    /// One entry of the "errors" array; GetErrorMessage reads only Field and Message.
    /// </summary>
    public class ErrorMessages
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("field")]
        public string Field { get; set; }
    }
}

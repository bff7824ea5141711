/*
 * Models an incident as a business object response and maps it into the program's ticketing
 * entities. Fields arrive as a list of name/value pairs: SetFieldValueByName edits one in place
 * and flags it dirty, and GetValueByFieldName reads one for MapToTicketingIncident. That mapper
 * parses the dates and the priority and works out whether the ticket is still active.
 * MapToIncident builds on that result to fill the common Incident model. The base
 * BusinessObjectRsp carries the API's error fields, and LogResponseError turns them into a logged
 * exception unless HasError is explicitly false.
 */
using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.Common.ResponseModels;
using System;
using System.Collections.Generic;
using System.Web;

namespace Selrifen.Ticketing.Cherwell.Api.ResponseModels
{
    /// <summary>
    /// Holds one record; Fields must be set before any member below is called, since each one
    /// searches it.
    /// </summary>
    public class BusinessObjectIncidentRsp : BusinessObjectRsp
    {
 
        /// <summary>
        /// How does it identify the busines object type
        /// </summary>
        public string BusObId { get; set; }
        /// <summary>
        /// This would be what would be displayed on a incident number
        /// </summary>
        public string BusObPublicId { get; set; }
        /// <summary>
        /// Unique Guid Idenitfier
        /// </summary>
        public string BusObRecId { get; set; }
        /// <summary>
        /// List of fields and values
        /// </summary>
        public List<BusinessObjectFieldsRsp> Fields { get; set; }

        /// <summary>
        /// Sets the named field to a new value and marks it as dirty
        /// </summary>
        /// <param name="fieldName">Internal name of the field</param>
        /// <param name="newValue">Value to set</param>
        public BusinessObjectFieldsRsp SetFieldValueByName(string fieldName, string newValue)
        {
            // List.Find returns the first field whose Name equals fieldName exactly (ordinal,
            // case-sensitive), or null.
            BusinessObjectFieldsRsp result = Fields.Find(x => x.Name.Equals(fieldName));
            if (result != null)
            {
                result.Dirty = true;
                result.Value = newValue;
            }
            // Returns null and changes nothing when no field has that name, so callers can detect
            // an unknown field name.
            return result;
        }

        /// <summary>
        /// Returns null both when the field is missing and when its Value is null; the mapper
        /// treats either case, and an empty string, as absent.
        /// </summary>
        private string GetValueByFieldName(string fieldName)
        {
            var result = Fields.Find(x => x.Name.Equals(fieldName));
            return (result != null) ? result.Value : null;
        }

        /// <summary>
        /// Builds a TicketingIncident from the record ids and named fields: text fields are copied
        /// as they are, and the date and priority fields are parsed only when non-empty.
        /// </summary>
        public Entities.TicketingIncident MapToTicketingIncident(Entities.TicketingInstanceApiConnection cherwellInstance)
        {
            Entities.TicketingIncident retVal = new Entities.TicketingIncident();

            // Active starts as "True" and is only ever switched to "False" below, so
            // MapToIncident's bool.Parse always receives one of those two strings.
            retVal.Active = "True";
            retVal.SysId = this.BusObRecId;
            retVal.Number = this.BusObPublicId;
            retVal.State = this.GetValueByFieldName(CherwellConstants.Fields.Status);

            string value = this.GetValueByFieldName(CherwellConstants.Fields.CreatedDateTime);
            // DateTime.Parse uses the current culture and throws FormatException on text it cannot
            // read, which aborts the whole mapping.
            if (!string.IsNullOrEmpty(value)) retVal.CreatedDateTime = DateTime.Parse(value);

            value = this.GetValueByFieldName(CherwellConstants.Fields.LastModifiedDateTime);
            if (!string.IsNullOrEmpty(value)) retVal.LastChangeTime = DateTime.Parse(value);
 
            retVal.Category = this.GetValueByFieldName(CherwellConstants.Fields.Category);

            retVal.AssignmentGroup = this.GetValueByFieldName(CherwellConstants.Fields.AssignedTeam);
            retVal.AssignedTo = this.GetValueByFieldName(CherwellConstants.Fields.AssignedTo);

            retVal.Description = this.GetValueByFieldName(CherwellConstants.Fields.Description);

            // ShortDescription is read from the field whose name is configured per instance in
            // PrimaryAffectedService, not from a fixed constant.
            retVal.ShortDescription = this.GetValueByFieldName(cherwellInstance.PrimaryAffectedService);

            value = this.GetValueByFieldName(CherwellConstants.Fields.Priority);
            // Priority must be an integer string: "3" gives 3, while a value like "3 - Medium"
            // throws FormatException.
            if (!string.IsNullOrEmpty(value)) retVal.Priority = int.Parse(value);

            retVal.CloseNotes = this.GetValueByFieldName(CherwellConstants.Fields.CloseDescription);
            retVal.CloseCode = this.GetValueByFieldName(CherwellConstants.Fields.CloseCode);

            // A non-empty closed time marks the ticket inactive.
            value = this.GetValueByFieldName(CherwellConstants.Fields.ClosedDateTime);
            if (!string.IsNullOrEmpty(value))
            {
                retVal.ClosedDateTime = DateTime.Parse(value);
                retVal.Active = "False";
            }

            // A non-empty resolved time also marks it inactive, so with the closed time empty but
            // the resolved time set, Active still ends up "False".
            value = this.GetValueByFieldName(CherwellConstants.Fields.Stat_DateTimeResolved);
            if (!string.IsNullOrEmpty(value))
            {
                retVal.ResolvedDateTime = DateTime.Parse(value);
                retVal.Active = "False";
            }


            // Last check: a State listed as a key of ResolveStatus makes the ticket inactive even
            // with no close or resolve time, so Active stays "True" only when all three checks
            // fail.
            if (CherwellConstants.ResolveStatus.ContainsKey(retVal.State))
                retVal.Active = "False";


            return retVal;
        }

        /// <summary>
        /// Runs the full ticketing mapping first, then copies its values into the shared Incident
        /// model; the assignment group is not carried over.
        /// </summary>
        public Incident MapToIncident(Entities.TicketingInstanceApiConnection cherwellInstance)
        {
            Entities.TicketingIncident tIncident = this.MapToTicketingIncident(cherwellInstance);
            // Active becomes a real bool here, and Opened_at is the created time rendered as text
            // with ToString.
            Incident retVal = new Incident()
            {
                Sys_id = tIncident.SysId,
                Number = tIncident.Number,
                Short_description = tIncident.ShortDescription,
                Description = tIncident.Description,
                State = tIncident.State,
                Active = bool.Parse(tIncident.Active),
                Opened_at = tIncident.CreatedDateTime.ToString(),
                Sys_updated_on = tIncident.LastChangeTime,
                Category = tIncident.Category,
                Assigned_to_first_name = tIncident.AssignedTo,
                Priority = tIncident.Priority,
                Urgency = tIncident.Urgency,
                Close_notes = tIncident.CloseNotes,
                Close_code = tIncident.CloseCode,
                Resolved_at = tIncident.ResolvedDateTime,
                Closed_at = tIncident.ClosedDateTime
            };
            return retVal;
        }
    }

    /// <summary>
    /// One field of a record: FieldId and Name both identify it, but the lookups in this file match
    /// only on Name.
    /// </summary>
    public class BusinessObjectFieldsRsp
    {
        /// <summary>
        /// This is true if the value has been updated by the Api
        /// A save call is required for this to take effect
        /// </summary>
        public bool? Dirty { get; set; }
        /// <summary>
        /// What the end user sees in the screen
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// Field value unique guid
        /// </summary>
        public string FieldId { get; set; }
        /// <summary>
        /// Internal name of the field
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Current value of that filed 
        /// </summary>
        public string Value { get; set; }
    }
    /// <summary>
    /// Error fields shared by every response type in this file that derives from it; call
    /// LogResponseError after deserializing to stop on failures.
    /// </summary>
    public class BusinessObjectRsp
    {
        public List<FieldValidationErrorsRsp> FieldValidationErrors { get; set; }

        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public bool? HasError { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Returns normally only when HasError is exactly false; every other case logs through
        /// Common.Log and throws.
        /// </summary>
        public void LogResponseError()
        {
            string Message = string.Empty;
            if (!HasError.HasValue && this.Message != null)
            {
                // there was an authtentication or some other type of error
                // so always throw an error.
                
                Message = "Cherweel Rest Api returns Error:" + this.Message + ")\n";
                global::Common.Log.Error(Message);  
                throw new Exception(Message);
            }
            else if (HasError != false)
            {
                // Reached when HasError is true, or when HasError is null and Message is also
                // null; in the latter case ErrorMessage and ErrorCode may be null, which leaves a
                // bare "()" suffix.
                Message = "Cherweel Rest Api returns Error:" + this.ErrorMessage + "(" + this.ErrorCode + ")\n";
                if (FieldValidationErrors != null)
                {
                    // Each validation error is appended as its text and code followed by a blank
                    // line, so two errors add two such entries to the message.
                    foreach (var e in FieldValidationErrors)
                    {
                        Message += e.Error + " (" + e.ErrorCode + ")\n\n";
                    }
                }
                global::Common.Log.Error(Message);
                throw new Exception(Message);
            }
        }
    }
    /// <summary>
    /// One per-field validation failure; FieldId is not included in the message that
    /// LogResponseError builds.
    /// </summary>
    public class FieldValidationErrorsRsp
    {
        public string Error { get; set; }
        public string ErrorCode { get; set; }
        public string FieldId { get; set; }
    }
}

/*
 * Holds the settings of one ticketing-system API connection and derives behavior from them.
 * TypeIntegration and SyncWithIncidentSystem decide whether the connection creates incidents or
 * events, and the custom-integration type always goes to events. The custom-field methods re-parse
 * TableNameSchema as a fragment of field elements on every call. They keep only entries that post
 * in the body and name a Selrifen field, and expose them as a name map or a lookup.
 * ConsolidateNumberedFields merges numbered description fragments of an outgoing payload back into
 * the single description field.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Entities
{
    public class TicketingInstanceApiConnection
    {
        /// <summary>
        /// Type ids compared against TypeIntegration; these two are the only ones defined here.
        /// </summary>
        private const int SERVICENOW_ID = 1;
        private const int CUSTOMINTEGRATION_ID = 7;

        [FieldName("snow_instance_api_connection_id")]
        public int? InstanceId { get; set; }

        [FieldName("instance_name")]
        public string InstanceName { get; set; }

        [FieldName("display_name")]
        public string DisplayName { get; set; }

        [FieldName("typeintegration_id")]
        public int TypeIntegration { get; set; }

        /// <summary>
        /// Read as a mode by CreateIncident (1) and CreateEvent (2). Any other value yields
        /// neither, unless the type is custom integration.
        /// </summary>
        [FieldName("sync_withIncidentSystem")]
        public int SyncWithIncidentSystem { get; set; }

        [FieldName("sn_table_name")]
        public string TableName { get; set; }

        [FieldName("user_name")]
        public string UserName { get; set; }

        [FieldName("user_name_open_incident")]
        public string UserNameOpenIncident { get; set; }

        [FieldName("password")]
        public string Password { get; set; }

        [FieldName("instance_status")]
        public string InstanceStatus { get; set; }

        [FieldName("last_check_datetime_utc")]
        public DateTime LastCheckDateTime { get; set; }

        [FieldName("user_sys_id")]
        public string UserSysId { get; set; }

        [FieldName("user_sys_id_open_incident")]
        public string UserSysIdOpenIncident { get; set; }

        [FieldName("default_impact")]
        public int? DefaultImpact { get; set; }

        [FieldName("default_urgency")]
        public int? DefaultUrgency { get; set; }

        [FieldName("failure_threshold")]
        public int? FailureThreshold { get; set; }

        [FieldName("default_primary_affected_service")]
        public string PrimaryAffectedService { get; set; }

        [FieldName("is_https")]
        public bool IsHTTPS { get; set; }

        [FieldName("is_oauth")]
        public bool IsOAuth { get; set; }

        [FieldName("port_number")]
        public int? PortNumber { get; set; }

        [FieldName("api_port_number")]
        public int? APIPortNumber { get; set; }

        [FieldName("company_name")]
        public string CompanyName { get; set; }

        [FieldName("company_id")]
        public string CompanyId { get; set; }

        [FieldName("client_Id")]
        public string ClientId { get; set; }

        [FieldName("public_key")]
        public string PublicKey { get; set; }

        [FieldName("private_key")]
        public string PrivateKey { get; set; }

        [FieldName("state_openincident")]
        public string StateOpenIncident { get; set; }

        [FieldName("state_closeincident")]
        public string StateCloseIncident { get; set; }

        [FieldName("resolution_code")]
        public string ResolutionCode { get; set; }

        [FieldName("resolution_note")]
        public string ResolutionNote { get; set; }

        [FieldName("custom_endpoint")]
        public string CustomEndPoint { get; set; }

        [FieldName("description_fieldname")]
        public string DescriptionFieldName { get; set; }

        [FieldName("states_codes")]
        public string StatesCodes { get; set; }

        [FieldName("close_codes")]
        public string CloseCodes { get; set; }

        [FieldName("allow_closeincident")]
        public bool AllowCloseIncident { get; set; }

        [FieldName("condition_closeincident")]
        public int? ConditionCloseIncident { get; set; }

        [FieldName("stateslist_allowcloseincident")]
        public string StatesListAllowCloseIncident { get; set; }

        [FieldName("success_backupdays_closeincident")]
        public int? SuccessBackupDaysCloseIncident { get; set; }

        [FieldName("success_backuphours_closeincident")]
        public int? SuccessBackupHoursCloseIncident { get; set; }

        [FieldName("maxnum_failures_detail")]
        public int? MaxNumFailuresDetail { get; set; }

        [FieldName("selrifen_id_fieldname")]
        public string SelrifenIdFieldName { get; set; }

        [FieldName("selrifen_id_prefix")]
        public string SelrifenIdPrefix { get; set; }

        [FieldName("tablename_schema")]
        public string TableNameSchema { get; set; }

        [FieldName("resolution_fields")]
        public string ResolutionFields { get; set; }

        [FieldName("retryRequest")]
        public int RetryRequest { get; set; }

        [FieldName("retryInterval")]
        public int RetryInterval { get; set; }

        [FieldName("UTCTimeZone")]
        public bool UTCTimeZone { get; set; }

        [FieldName("custom_endlinecharacter")]
        public string CustomEndLineCharacter { get; set; }

        [FieldName("security_protocol")]
        public int SecurityProtocol { get; set; }
        [FieldName("use_proxyserver")]
        public int UseProxyServer { get; set; }
        [FieldName("proxyserver_host")]
        public string ProxyServerHost { get; set; }
        [FieldName("proxyserver_port")]
        public string ProxyServerPort { get; set; }

        /// <summary>
        /// True only for mode 1 on a non-custom type. For example, mode 1 with TypeIntegration 7
        /// returns false, while CreateEvent returns true for the same settings.
        /// </summary>
        public bool CreateIncident()
        {
            if (SyncWithIncidentSystem == 1 && !this.IsCustomIntegration())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A custom integration creates events whatever the mode, so CreateIncident and CreateEvent
        /// never both return true. Mode 0 on a non-custom type makes both false.
        /// </summary>
        public bool CreateEvent()
        {
            return SyncWithIncidentSystem == 2 || this.IsCustomIntegration();
        }

        public bool IsServiceNow()
        {
            return TypeIntegration == SERVICENOW_ID;
        }

        public bool IsCustomIntegration()
        {
            return TypeIntegration == CUSTOMINTEGRATION_ID;
        }

        /// <summary>
        /// Turns null into an empty string, so callers always get a non-null delimiter.
        /// </summary>
        public string GetDelimiterChar()
        {
            if (!string.IsNullOrEmpty(CustomEndLineCharacter))
                return CustomEndLineCharacter;
            else
                return string.Empty;
        }

        #region Custom Fields
        /// <summary>
        /// XML shape of one field element in TableNameSchema; GetListCustomFields fills it by
        /// reading the same element names through LINQ to XML.
        /// </summary>
        [XmlRoot("field")]
        public class TicketingInstance_CustomField
        {
            [XmlElement("location")]
            public string Location { get; set; }

            [XmlElement("operationType")]
            public string OperationType { get; set; }

            [XmlElement("jsonFieldLabel")]
            public string FieldLabel { get; set; }

            [XmlElement("jsonFieldName")]
            public string FieldName { get; set; }

            [XmlElement("selrifenFieldName", IsNullable = true)]
            public string SelrifenFieldName { get; set; }

            [XmlElement("jsonDateFormat", IsNullable = true)]
            public string JsonDateFormat { get; set; }
        }

        /// <summary>
        /// Wraps TableNameSchema in a root element so several top-level field elements parse as one
        /// document. Malformed XML makes XDocument.Parse throw.
        /// </summary>
        private List<TicketingInstance_CustomField> GetListCustomFields()
        {
            var result = new List<TicketingInstance_CustomField>();

            // Every field needs a jsonFieldName element, or reading its Value throws. FieldName
            // and SelrifenFieldName are lowercased and the rest are only trimmed. E.g. a field
            // with jsonFieldName "U_Ref" and selrifenFieldName "BackupId" gives Location "Body",
            // OperationType "Post", FieldName "u_ref" and SelrifenFieldName "backupid", and it is
            // kept.
            if (!string.IsNullOrEmpty(TableNameSchema))
            {
                // Location defaults to "Body". OperationType defaults to "Post" when the
                // operationType element is absent.
                result = XDocument.Parse("<root>" + TableNameSchema + "</root>")
                                    .FirstNode
                                    .Document
                                    .Descendants("field")
                                    .Select(field => new TicketingInstance_CustomField
                                    {
                                        Location = field.Element("location")?.Value.Trim() ?? "Body",
                                        OperationType = field.Element("operationType") != null ? field.Element("operationType").Value.Trim() : "Post",
                                        FieldLabel = field.Element("jsonFieldLabel") != null ? field.Element("jsonFieldLabel").Value.Trim() : string.Empty,
                                        FieldName = field.Element("jsonFieldName").Value.Trim().ToLower(),
                                        SelrifenFieldName = field.Element("selrifenFieldName") != null ? field.Element("selrifenFieldName").Value.Trim().ToLower() : string.Empty,
                                        JsonDateFormat = field.Element("jsonDateFormat") != null ? field.Element("jsonDateFormat").Value.Trim() : string.Empty
                                    })
                                    .ToList();

                // The match ignores case, and because missing elements default to Post and Body, a
                // field with neither element passes this filter.
                result = result
                    .Where(f => f.OperationType.Equals("Post", StringComparison.InvariantCultureIgnoreCase) &&
                                    f.Location.Equals("Body", StringComparison.InvariantCultureIgnoreCase)).ToList();

                //se filtran los campos a mapear todos los que no estan vacio
                result = result.Where(f => f.SelrifenFieldName != "").ToList();
            }

            // Empty when TableNameSchema is null or empty.
            return result;
        }

        /// <summary>
        /// Maps each Selrifen field name to its JSON field name. Two entries with the same Selrifen
        /// name make Add throw.
        /// </summary>
        public Dictionary<string, string> GetCustomFields()
        {
            var result = new Dictionary<string, string>();
            var customFields = GetListCustomFields();
            if (customFields.Count > 0)
            {
                customFields.ForEach(item =>
                {
                    // Keys and values are already lowercased, so callers must look up lowercase
                    // names, e.g. "backupid" maps to "u_ref".
                    result.Add(item.SelrifenFieldName, item.FieldName);
                }
                );
            }

            return result;
        }

        /// <summary>
        /// Searches only the filtered list, so a field that is not Post/Body or has no Selrifen
        /// name is not found. Matching ignores case, and null is returned when nothing matches.
        /// </summary>
        public TicketingInstance_CustomField GetCustomFieldByFieldName(string fieldName)
        {
            return (GetListCustomFields() ?? new List<TicketingInstance_CustomField>()).Where(f => f.FieldName.Equals(fieldName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }

        /// <summary>
        /// Changes and returns the same dictionary, not a copy. It returns data untouched when data
        /// is null, DescriptionFieldName is empty, or no numbered key exists.
        /// </summary>
        public Dictionary<string, object> ConsolidateNumberedFields(Dictionary<string, object> data)
        {
            if (data == null || string.IsNullOrEmpty(DescriptionFieldName))
            {
                return data;
            }

            // E.g. with DescriptionFieldName "description" and entries description="A",
            // description2="C", description1="B" and descriptionNote="X", the result holds
            // description="ABC" and descriptionNote. The keys description1 and description2 are
            // removed.
            var descriptionField = DescriptionFieldName;
            var relatedNumberedFields = new List<KeyValuePair<int, string>>();

            // Find all fields that start with the description field name
            foreach (var key in data.Keys)
            {
                // The prefix test ignores case, so "Description3" also counts. The suffix must
                // parse as an int, and int.TryParse also accepts a sign, so "description-1" is
                // taken as number -1.
                if (key.StartsWith(descriptionField, StringComparison.OrdinalIgnoreCase))
                {
                    var suffix = key.Substring(descriptionField.Length);
                    if (!string.IsNullOrEmpty(suffix) && int.TryParse(suffix, out int number))
                    {
                        // Entries are later sorted by this parsed number, not by key text, so
                        // description10 follows description2. Keys with equal numbers, such as
                        // description1 and description01, have no guaranteed relative order.
                        relatedNumberedFields.Add(new KeyValuePair<int, string>(number, key));
                    }
                }
            }

            // If no numbered fields found, return original data
            if (relatedNumberedFields.Count == 0)
            {
                return data;
            }    

            // Sort numbered fields by number
            relatedNumberedFields.Sort((a, b) => a.Key.CompareTo(b.Key));

            // Build consolidated text starting with base field
            var consolidatedText = new System.Text.StringBuilder();

            // Add base field content first
            if (data.TryGetValue(descriptionField, out object baseValue) && baseValue != null)
            {
                // The base key is found through the dictionary's own comparer, unlike the
                // case-insensitive prefix match. A missing or null base adds nothing, and no
                // separator is placed between parts.
                consolidatedText.Append(baseValue.ToString());
            }

            // Append numbered fields in order
            foreach (var numberedField in relatedNumberedFields)
            {
                // Null fragments add no text, but their keys are still removed below.
                if (data[numberedField.Value] != null)
                {
                    consolidatedText.Append(data[numberedField.Value].ToString());
                }
            }

            // Remove numbered fields from dictionary
            foreach (var numberedField in relatedNumberedFields)
            {
                // Removal runs in this separate loop because changing the dictionary while the
                // search loop enumerates Keys would throw.
                data.Remove(numberedField.Value);
            }

            // Store consolidated value in the base field
            data[descriptionField] = consolidatedText.ToString();

            // The base key is written even if it was absent, so the merged text always ends up
            // under DescriptionFieldName exactly as configured.
            return data;
        }

        #endregion


    }



    /// <summary>
    /// Pairs a field label and name, with the same operation, Selrifen name and date format slots
    /// as TicketingInstance_CustomField but no location.
    /// </summary>
    public struct TicketingTableFieldLabelName
    {
        /// <summary>
        /// Chaining to this() zero-initializes every field first, so OperationType,
        /// SelrifenFieldName and JsonDateFormat start null and only the label and name are set.
        /// </summary>
        public TicketingTableFieldLabelName(string label, string name) : this()
        {
            FieldLabel = label;
            FieldName = name;
        }

        public string OperationType;

        public string FieldLabel;

        public string FieldName;

        public string SelrifenFieldName;

        public string JsonDateFormat;

    }
}

/*
 * Implements the generic ticketing contract against a BMC Remedy REST service. Each remote
 * operation decrypts the stored password with a key read from general settings, builds the
 * endpoint from the integration type's URL template, and opens a RemedyRestApiClient. Results come
 * back as IncidentRsp entries and are mapped to the program's TicketingIncident or Incident
 * objects. The Const tables work in both directions: numeric impact and urgency codes become
 * Remedy's labelled strings on create, and impact, urgency and priority labels are looked up back
 * to numbers on read. Creation and description updates write first, then re-read the incident by
 * number to copy server-assigned values onto the caller's object.
 */
using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.Remedy.ReponseModels;
using Common.Crypto;
using DAL.TicketingAPIDAL;
using Entities;
using Entities.TicketingSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
namespace Selrifen.Ticketing.Remedy
{
    public class RemedyTicketingSystem<T> : ITicketingSystem<T>
    {
        /// <summary>
        /// Field names and option tables shared by the request builders, the readers and the picker
        /// lists exposed through the interface.
        /// </summary>
        public static class Const
        {
            public const string StatusClosed = "Closed";
            public const string AssignedGroupID = "Assigned Group ID";
            public const string AssignedSupportOrganization = "Assigned Support Organization";
            public const string AssignedGroup = "Assigned Group";
            public const string City = "City";
            public const string Country = "Country";
            public const string ContactCompany = "Contact Company";
            public const string Department = "Department";
            public const string Description = "Description";
            public const string DetailedDecription = "Detailed_Decription";
            public const string FirstName = "First_Name";
            public const string Impact = "Impact";
            public const string LastName = "Last_Name";
            public const string OwnerSupportOrganization = "Owner Support Organization";
            public const string OwnerGroup = "Owner Group";
            public const string PersonID = "Person ID";
            public const string ReportedSource = "Reported Source";
            public const string Region = "Region";
            public const string Status = "Status";
            public const string StateProvince = "State Province";
            public const string ServiceType = "Service_Type";
            public const string SiteGroup = "Site Group";
            public const string TemplateId = "TemplateID";
            public const string Urgency = "Urgency";

            /// <summary>
            /// Maps each field key to the label shown to users. Most pairs are identical; the
            /// underscored keys and TemplateID get spaced labels, e.g. "First_Name" is shown as
            /// "First Name". GetTableFieldLabels turns every pair into one label entry.
            /// </summary>
            public static readonly Dictionary<string, string> BMCRemedyStaticFields = new Dictionary<string, string>
            {
                {AssignedGroupID, AssignedGroupID },{AssignedSupportOrganization, AssignedSupportOrganization },

                {AssignedGroup, AssignedGroup },{City, City },{Country, Country },{ContactCompany, ContactCompany },

                {Department, Department },{Description, Description },{FirstName, "First Name"},{Impact, Impact },

                {LastName, "Last Name" },{OwnerSupportOrganization, OwnerSupportOrganization},{OwnerGroup, OwnerGroup },{PersonID, PersonID },

                {ReportedSource, ReportedSource },{Region, Region },{Status, Status },{StateProvince, "State Province"},

                {ServiceType, "Service Type"},{SiteGroup, SiteGroup},{TemplateId, "Template Id"},{Urgency, Urgency }
            };

            /// <summary>
            /// Numeric impact 1–4 to Remedy's impact text. MapImpactToString reads it forward and
            /// MapImpactToInt reverses it, so a label returned by the server must match a value
            /// here exactly to map back.
            /// </summary>
            public static readonly Dictionary<int, string> ImpactOptions = new Dictionary<int, string>
            {
                {1,"1-Extensive/Widespread" }, {2,"2-Significant/Large" },{3,"3-Moderate/Limited" },{4,"4-Minor/Localized" }
            };

            /// <summary>
            /// Numeric urgency 1–4 to Remedy's urgency text, used the same way as ImpactOptions.
            /// </summary>
            public static readonly Dictionary<int, string> UrgencyOptions = new Dictionary<int, string>
            {
                {1,"1-Critical" }, {2,"2-High" },{3,"3-Medium" },{4,"4-Low" }
            };
            /// <summary>
            /// Only read in reverse by MapPriorityToInt, to turn Remedy's priority text into 1–4.
            /// </summary>
            public static readonly Dictionary<int, string> PriorityOptions = new Dictionary<int, string>
            {
                {1,"Critical" }, {2,"High" },{3,"Medium" },{4,"Low" }
            };
        }

        /// <summary>
        /// Builds the REST base URL from the integration type's template by substituting the
        /// instance name and port, then downgrades the scheme when the connection is not marked
        /// HTTPS.
        /// </summary>
        private string GetAPIURL(TicketingInstanceApiConnection instanceApi)
        {
            TypeIntegrationTicketingSystem typeIntegrationTicketingSystem = TypeIntegrationTicketingSystemDal.Instance.GetTypeIntegrationTicketingSystemById(instanceApi.TypeIntegration);

            // Both placeholders are replaced literally; a template without them passes through
            // unchanged.
            string apiURL = (typeIntegrationTicketingSystem.APIURL.Replace("{INSTANCENAME}", instanceApi.InstanceName).Replace("{APIPORT}", instanceApi.APIPortNumber.ToString()));

            // Replace swaps every occurrence of "https" in the URL, not just the scheme prefix.
            if (!instanceApi.IsHTTPS)
            {
                apiURL = apiURL.Replace("https", "http");
            }
            return apiURL;
        }

        /// <summary>
        /// Returns the Remedy label for a known code, otherwise the number as text, e.g. 2 gives
        /// "2-Significant/Large" and 7 gives "7".
        /// </summary>
        private string MapImpactToString(int impact)
        {
            string ret = impact.ToString();
            // ContainsKey is checked first, so TryGetValue only runs on a present key and never
            // overwrites ret with null.
            if (Const.ImpactOptions.ContainsKey(impact) && Const.ImpactOptions.TryGetValue(impact, out ret))
            {
                return ret;
            }
            else
                return ret;
        }
        /// <summary>
        /// Reverse lookup of an impact label, defaulting to 1 when the text is not in the table,
        /// e.g. "3-Moderate/Limited" gives 3 and an unknown or null label gives 1.
        /// </summary>
        private int MapImpactToInt(string impact)
        {
            int ret = 1;
            if (Const.ImpactOptions.ContainsValue(impact))
            {
                ret = Const.ImpactOptions.FirstOrDefault(x => x.Value == impact).Key;
            }

            return ret;
        }
        private string MapUrgencyToString(int urgency)
        {
            string ret = urgency.ToString();
            if (Const.UrgencyOptions.ContainsKey(urgency) && Const.UrgencyOptions.TryGetValue(urgency, out ret))
            {
                return ret;
            }
            else
                return ret;
        }
        /// <summary>
        /// Reverse lookup of an urgency label; unknown text falls back to 4.
        /// </summary>
        private int MapUrgencyToInt(string strUrgency)
        {
            int ret = 4;
            if (Const.UrgencyOptions.ContainsValue(strUrgency))
            {
                ret = Const.UrgencyOptions.FirstOrDefault(x => x.Value == strUrgency).Key;
            }

            return ret;
        }
        /// <summary>
        /// Reverse lookup of a priority label such as "High" gives 2; unknown text falls back to 4.
        /// </summary>
        private int MapPriorityToInt(string strPriority)
        {
            int ret = 4;
            if (Const.PriorityOptions.ContainsValue(strPriority))
            {
                ret = Const.PriorityOptions.FirstOrDefault(x => x.Value == strPriority).Key;
            }

            return ret;
        }

        /// <summary>
        /// Fills defaults into the caller's dictionary and wraps it as the request body {"values":
        /// data}. Keys already present are left as given, so caller values always win over the
        /// defaults; the passed dictionary itself is modified.
        /// </summary>
        public Dictionary<string, object> GetDataCreateIncident(TicketingInstanceApiConnection instance, TicketingIncident incident, Dictionary<string, object> data, string cmdbConfigurationItem = null)
        {
            // New incidents start with status "New" unless the caller set one.
            if (!data.ContainsKey("Status"))
            {
                data.Add("Status", "New");
            }
            if (!data.ContainsKey("Impact"))
            {
                data.Add("Impact", MapImpactToString(incident.Impact));
            }
            if (!data.ContainsKey("Urgency"))
            {
                data.Add("Urgency", MapUrgencyToString(incident.Urgency));
            }
            if (!data.ContainsKey("Person ID"))
            {
                // Person ID, Service_Type and Reported Source default to the instance's
                // PrimaryAffectedService, CompanyId and CompanyName respectively.
                data.Add("Person ID", instance.PrimaryAffectedService);
            }
            if (!data.ContainsKey("Service_Type"))
            {
                data.Add("Service_Type", instance.CompanyId);
            }
            if (!data.ContainsKey("Reported Source"))
            {
                data.Add("Reported Source", instance.CompanyName);
            }
            if (!data.ContainsKey("Description"))
            {
                // Caps the summary at 100 characters, e.g. a 130-character short description keeps
                // only its first 100.
                data.Add("Description", incident.ShortDescription.Length <= 100 ? incident.ShortDescription : incident.ShortDescription.Substring(0, 100));
            }
            if (!data.ContainsKey("Detailed_Decription"))
            {
                data.Add("Detailed_Decription", incident.Description);
            }

            // The body nests the field map under "values", the shape the client sends for create.
            Dictionary<string, object> body = new Dictionary<string, object>()
                {
                    {@"values", data}
                };

            return body;
        }
        /// <summary>
        /// Maps one Remedy entry into a TicketingIncident, turning labelled impact, urgency and
        /// priority back into numbers.
        /// </summary>
        private TicketingIncident MapIncidentRspToSNOWIncident(IncidenEntryRsp response)
        {
            TicketingIncident ret = new TicketingIncident();

            ret.Number = response.Values.IncidentNumber;
            ret.SysId = response.Values.RequestID;
            ret.State = response.Values.Status;
            // SubmitDate and LastModifiedDate are read with .Value, so these two fields must be
            // present in the entry.
            ret.CreatedDateTime = response.Values.SubmitDate.Value;
            ret.LastChangeTime = response.Values.LastModifiedDate.Value;
            ret.Impact = MapImpactToInt(response.Values.Impact);
            ret.Urgency = MapUrgencyToInt(response.Values.Urgency);
            ret.Priority = MapPriorityToInt(response.Values.Priority);
            ret.CloseCode = response.Values.Status_Reason != null ? response.Values.Status_Reason : string.Empty;
            ret.CloseNotes = response.Values.Resolution;
            ret.Category = response.Values.ServiceType;
            ret.AssignmentGroup = response.Values.AssignedGroup;
            ret.AssignedTo = response.Values.Assignee;
            ret.ShortDescription = response.Values.Description;
            ret.Description = response.Values.DetailedDecription;
            // Active is stored as text and follows LastResolvedDate alone: any resolved date gives
            // "false".
            ret.Active = response.Values.LastResolvedDate.HasValue ? "false" : "true";
            
            if(response.Values.LastResolvedDate.HasValue)
                ret.ResolvedDateTime = response.Values.LastResolvedDate.Value;
            if(response.Values.ClosedDate.HasValue)
                ret.ClosedDateTime = response.Values.ClosedDate.Value;

            return ret;
        }
        /// <summary>
        /// Same mapping as above but into Incident, with Active as a bool and no closed date.
        /// </summary>
        private Incident MapIncidentRspToIncident(IncidenEntryRsp response)
        {
            Incident ret = new Incident();

            ret.Number = response.Values.IncidentNumber;
            ret.Sys_id = response.Values.RequestID;
            // Opened_at takes the nullable date's ToString, which yields an empty string when no
            // submit date came back.
            ret.Opened_at = response.Values.SubmitDate.ToString();
            ret.Sys_updated_on = response.Values.LastModifiedDate.Value;
            ret.State = response.Values.Status;
            ret.Impact = MapImpactToInt(response.Values.Impact);
            ret.Urgency = MapUrgencyToInt(response.Values.Urgency);
            ret.Priority = MapPriorityToInt(response.Values.Priority);
            ret.Resolution_code = response.Values.Status_Reason != null ? response.Values.Status_Reason : string.Empty;
            // Status_Reason feeds both Resolution_code and Close_code.
            ret.Close_code = response.Values.Status_Reason != null ? response.Values.Status_Reason : string.Empty;
            ret.Close_notes = response.Values.Resolution;
            ret.Category = response.Values.ServiceType;
            ret.Assignment_group_name = response.Values.AssignedGroup;
            ret.Assigned_to_first_name = response.Values.Assignee;
            ret.Short_description = response.Values.Description;
            ret.Description = response.Values.DetailedDecription;
            ret.Active = response.Values.LastResolvedDate.HasValue ? false : true;
            if(response.Values.LastResolvedDate.HasValue)
                ret.Resolved_at = response.Values.LastResolvedDate.Value;

            return ret;
        }
        
        /// <summary>
        /// Reports success as text when the client constructor returns without throwing; any
        /// exception from it is turned into a message instead of propagating.
        /// </summary>
        public string TestConnection(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            // Decryption runs before the try, so a decryption failure propagates to the caller
            // rather than becoming a message.
            string apiKey = AESEncryption.Decrypt(instance.Password, DAL.GeneralSettingsDAL.Instance.GetEncryptionKey("911rem", false), allowNonPrefixedDecryption);
            try
            {
                RemedyRestApiClient connect = new RemedyRestApiClient(GetAPIURL(instance), instance.UserName, apiKey);
            }
            catch(Exception ex)
            {
                return "An error occurred retrieving the REST response: " + ex.Message;
            }
            
            return "Connection to the server succeeded.";
        }

        /// <summary>
        /// Returns the user name; the query filters in this class match incidents on 'Submitter'
        /// equal to that same name.
        /// </summary>
        public string GetUserSysId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            return instance.UserName;
        }

        /// <summary>
        /// Builds the label list from BMCRemedyStaticFields, passing the display label first and
        /// the field key second.
        /// </summary>
        public List<TicketingTableFieldLabelName> GetTableFieldLabels(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<TicketingTableFieldLabelName> ret = new List<TicketingTableFieldLabelName>();
            foreach (KeyValuePair<string, string> label in Const.BMCRemedyStaticFields)
            {
                ret.Add(new TicketingTableFieldLabelName(label.Value, label.Key));
            }
            return ret;
        }

        /// <summary>
        /// Exposes ImpactOptions as pairs of code text and label, e.g. ("1",
        /// "1-Extensive/Widespread").
        /// </summary>
        public List<IncidentImpact> GetIncidentImpacts(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<IncidentImpact> ret = new List<IncidentImpact>();
            foreach (KeyValuePair<int, string> label in Const.ImpactOptions)
            {
                ret.Add(new IncidentImpact(label.Key.ToString(), label.Value));
            }
            return ret;
        }

        public List<IncidentUrgency> GetIncidentUrgencies(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<IncidentUrgency> ret = new List<IncidentUrgency>();
            foreach (KeyValuePair<int, string> label in Const.UrgencyOptions)
            {
                ret.Add(new IncidentUrgency(label.Key.ToString(), label.Value));
            }
            return ret;
        }

        /// <summary>
        /// Returns a fixed single state list; it is not read from the server.
        /// </summary>
        public List<IncidentState> GetIncidentStates(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<IncidentState> ret = new List<IncidentState>()
            {
                new IncidentState("1","New")
            };
            return ret;
        }

        public List<IncidentResolutionCode> GetIncidentResolutionCodes(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            List<IncidentResolutionCode> ret = new List<IncidentResolutionCode>()
            {
                new IncidentResolutionCode("1","Undefined")
            };
            return ret;
        }

        /// <summary>
        /// Concatenates the current and additional description with no separator, e.g. "A" and "B"
        /// give "AB".
        /// </summary>
        public string CreateDataUpdateDescripcion(string description, string additionalDescription, string workNotes)
        {
            return description + additionalDescription;
        }

        /// <summary>
        /// Fetches incidents from this submitter modified since a day before the last check and
        /// maps each entry to an Incident.
        /// </summary>
        public List<Incident> GetAllIncidentsToUpdate(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            // Stepping back one day and formatting only the date part makes the window start at
            // midnight of the previous day, so changes near the last check are fetched again
            // rather than missed.
            DateTime UpdatedOn = instance.LastCheckDateTime.AddDays(-1);

            // Comma-separated Remedy field names requested from the server; they match the
            // JsonProperty names on IncidentEntrValuesRsp.
            string fields = @"Incident Number,Request ID,Status,Status_Reason,Last Modified Date,Submit Date,Resolution,Urgency,Impact,Priority,Assigned Group,Assignee, Service Type, Last Resolved Date,Closed Date,Description,Detailed Decription";

            // The whole qualification is URL-encoded as one value; the user name is inserted
            // between double quotes inside it.
            string urlParams = HttpUtility.UrlEncode(@"'Submitter'=""" + instance.UserName + @""" and 'Last Modified Date' >= """ + UpdatedOn.ToString(@"yyyy-MM-dd") + @"""");
            string apiKey = AESEncryption.Decrypt(instance.Password, DAL.GeneralSettingsDAL.Instance.GetEncryptionKey("911rem", false), allowNonPrefixedDecryption);
            RemedyRestApiClient connect = new RemedyRestApiClient(GetAPIURL(instance), instance.UserName, apiKey);
            IncidentRsp incidents = connect.GetIncidentsByFilter(fields, urlParams);

            List<Incident> ret = new List<Incident>();
            // A null or empty Entries array yields an empty list.
            if (incidents.Entries != null && incidents.Entries.Any())
            {
                foreach (IncidenEntryRsp i in incidents.Entries)
                {
                    ret.Add(MapIncidentRspToIncident(i));
                }
            }
            return ret;
        }

        /// <summary>
        /// Lists the Request IDs of every incident from this submitter whose status is not
        /// "Closed".
        /// </summary>
        public List<string> GetAllIncidentSysIdsByInstance(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            string fields = @"Incident Number, Request ID";
            //filter for incidents that are not set closed
            string urlParams = HttpUtility.UrlEncode(@"'Submitter'=""" + instance.UserName + @""" and 'Status'<>""Closed""");

            string apiKey = AESEncryption.Decrypt(instance.Password, DAL.GeneralSettingsDAL.Instance.GetEncryptionKey("911rem", false), allowNonPrefixedDecryption);
            RemedyRestApiClient connect = new RemedyRestApiClient(GetAPIURL(instance), instance.UserName, apiKey);
            IncidentRsp incidents = connect.GetIncidentsByFilter(fields, urlParams);

            List<string> ret = new List<string>();
            if (incidents.Entries != null && incidents.Entries.Any())
            {
                // Request ID is what other methods store as SysId, so the list holds ids rather
                // than incident numbers.
                ret.AddRange(incidents.Entries.Select(x => x.Values.RequestID).ToList());
            }
            return ret;
        }

        /// <summary>
        /// Creates the incident, then reads it back by the returned number and copies server values
        /// onto snowIncident, which is returned.
        /// </summary>
        public TicketingIncident CreateIncident(TicketingIncident snowIncident, TicketingInstanceApiConnection instanceApi, string cmdbConfigurationItem, bool allowNonPrefixedDecryption, Dictionary<string, object> data, bool testConnection = false)
        {
            // Reassigns data to the wrapped body, so from here data holds {"values": fields}
            // rather than the bare field map.
            data = GetDataCreateIncident(instanceApi, snowIncident, data, null);

            string apiKey = AESEncryption.Decrypt(instanceApi.Password, DAL.GeneralSettingsDAL.Instance.GetEncryptionKey("911rem", false), allowNonPrefixedDecryption);
            RemedyRestApiClient connect = new RemedyRestApiClient(GetAPIURL(instanceApi), instanceApi.UserName, apiKey);
            // The returned string is used as the incident number for the read-back that follows.
            string createdIncident = connect.CreateIncident(data);

            IncidentRsp incidents = connect.GetIncidentByNumber(createdIncident);
            TicketingIncident ret = new TicketingIncident();
            if (incidents.Entries != null && incidents.Entries.Any())
            {
                // Each entry overwrites the copied fields, so with several entries the last one
                // wins; with none, snowIncident is returned without server values.
                foreach (IncidenEntryRsp i in incidents.Entries)
                {
                    ret = MapIncidentRspToSNOWIncident(i);
                    snowIncident.SysId = ret.SysId;
                    snowIncident.Number = ret.Number;
                    snowIncident.State = ret.State;
                    // Active is set to "True" here regardless of the mapped value.
                    snowIncident.Active = "True";
                    snowIncident.CreatedDateTime = ret.CreatedDateTime;
                    snowIncident.LastChangeTime = ret.LastChangeTime;
                    snowIncident.Category = ret.Category;
                    snowIncident.AssignmentGroup = ret.AssignmentGroup;
                    snowIncident.AssignedTo = ret.AssignedTo;
                }
            }
            return snowIncident;
        }

        /// <summary>
        /// Appends text to the detailed description, sends it as an update keyed by SysId, then
        /// re-reads by incident number and copies server values onto the passed incident.
        /// </summary>
        public TicketingIncident UpdateIncidentDescription(TicketingIncident incident, string additionalDescription, TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, string worknotes = null)
        {
            var newDescriptionUpdate = CreateDataUpdateDescripcion(incident.Description, additionalDescription, worknotes);

            Dictionary<string, object> dataValues = new Dictionary<string, object>();
            // The update uses the spaced key "Detailed Decription", unlike the underscored key
            // used on create.
            dataValues.Add("Detailed Decription", newDescriptionUpdate);
            Dictionary<string, object> body = new Dictionary<string, object>();
            body.Add("values", dataValues);

            string apiKey = AESEncryption.Decrypt(instance.Password, DAL.GeneralSettingsDAL.Instance.GetEncryptionKey("911rem", false), allowNonPrefixedDecryption);

            RemedyRestApiClient connect = new RemedyRestApiClient(GetAPIURL(instance), instance.UserName, apiKey);
            // The update is addressed by SysId while the read-back below uses Number, so both must
            // be set on the incident.
            connect.UpdateIncident(incident.SysId, body);

            IncidentRsp incidents = connect.GetIncidentByNumber(incident.Number);
            TicketingIncident ret = new TicketingIncident();
            if (incidents.Entries != null && incidents.Entries.Any())
            {
                // Only the first returned entry is mapped.
                ret = MapIncidentRspToSNOWIncident(incidents.Entries[0]);
                incident.SysId = ret.SysId;
                incident.Number = ret.Number;
                incident.State = ret.State;
                incident.Active = "True";
                incident.CreatedDateTime = ret.CreatedDateTime;
                incident.LastChangeTime = ret.LastChangeTime;
                incident.Category = ret.Category;
                incident.AssignmentGroup = ret.AssignmentGroup;
                incident.AssignedTo = ret.AssignedTo;
            }

            return incident;
        }

        public List<Incident> CloseIncidents(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, List<IncidentState> incidentStates, List<TicketingIncident> incidentsToClose)
        {
            return null;
        }

        /// <summary>
        /// These explicit interface members, like GetIncident and IsIncidentActive, throw
        /// NotSupportedException for any call.
        /// </summary>
        List<Incident> ITicketingSystem<T>.GetAllIncidentsbySelrifenId(TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption, int[] selrifenIds)
        {
            throw new NotSupportedException();
        }

        Dictionary<string, object> ITicketingSystem<T>.GetDataCloseIncident(TicketingInstanceApiConnection instance, string closeDescription)
        {
            throw new NotSupportedException();
        }

        public ITicketingSystemCanonicalIncidentReponse GetIncident(TicketingIncident incident, TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            throw new NotSupportedException();
        }

        public bool IsIncidentActive(ITicketingSystemCanonicalIncidentReponse incident, TicketingInstanceApiConnection instance, bool allowNonPrefixedDecryption)
        {
            throw new NotSupportedException();
        }
    }
}

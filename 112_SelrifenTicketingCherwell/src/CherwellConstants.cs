/*
 * Static lookup tables and field-name strings for the Cherwell integration. ImpactOptions and
 * UrgencyOptions become the option lists that CherwellTicketingSystem returns, and Fields supplies
 * the field names and default values used when a new incident payload is built. The fields are
 * readonly references, but the dictionaries they point to can still be changed at runtime.
 */
using System.Collections.Generic;

namespace Selrifen.Ticketing.Cherwell
{
    public class CherwellConstants
    {
        /// <summary>
        /// Each int key becomes an option id through ToString, so key 1 is returned as id "1" with
        /// the label "Company".
        /// </summary>
        public static readonly Dictionary<int, string> ImpactOptions = new Dictionary<int, string>
        {
            { 1, "Company" },
            { 2, "Department" },
            { 3, "Individual" }
        };

        public static readonly Dictionary<int, string> UrgencyOptions = new Dictionary<int, string>
        {
            { 1, "High" },
            { 2, "Medium" },
            { 3, "Low" }
        };

        /// <summary>
        /// Keys and values match, so priority 3 maps to the string "3".
        /// </summary>
        public static readonly Dictionary<int, string> PriorityOptions = new Dictionary<int, string>
        {
            { 1, "1" },
            { 2, "2" },
            { 3, "3" },
            { 4, "4" },
            { 5, "5" }
        };

        public static readonly Dictionary<string, string> ResolveStatus = new Dictionary<string, string>
        {
            { "Resolved", "Resolved" },
            { "Closed", "Closed" }
        };

        public class Fields
        {
            public static readonly string Status = "Status";
            /// <summary>
            /// Default Status sent for a new incident when the caller's data has no Status entry.
            /// </summary>
            public static readonly string StatusValue = "New";
            public static readonly string Impact = "Impact";
            public static readonly string Priority = "Priority";
            /// <summary>
            /// Priority sent when the incident's Priority is 0, which is treated as unset.
            /// </summary>
            public static readonly string PriorityValue = "2";
            public static readonly string IncidentType = "IncidentType";
            public static readonly string IncidentTypeValue = "Incident";
            public static readonly string Description = "Description";
            public static readonly string ShortDescription = "ShortDescription";
            public static readonly string CreatedDateTime = "CreatedDateTime";
            public static readonly string LastModifiedDateTime = "LastModifiedDateTime";
            public static readonly string Category = "Category";
            public static readonly string AssignedTeam = "AssignedTeam";
            public static readonly string AssignedTo = "AssignedTo";
            public static readonly string ClosedDateTime = "ClosedDateTime";
            public static readonly string CloseDescription = "CloseDescription";
            /// <summary>
            /// The constant is named CloseCode, but the Cherwell field it names is "Cause".
            /// </summary>
            public static readonly string CloseCode = "Cause";
            public static readonly string Stat_DateTimeResolved = "Stat_DateTimeResolved";
        }
    }
}

/*
 * JSON shapes for the ConnectWise responses, mapped through Newtonsoft property attributes. Error
 * bodies are read into the same types, filling code and message, and callers check those fields to
 * detect failure.
 */
using Newtonsoft.Json;
using System;
using Selrifen.Ticketing.Common;

namespace Selrifen.Ticketing.ConnectWise
{
    public class CompanyRsp
    {
        [JsonProperty("id")]
        public Int32 Id { get; set; }
        [JsonProperty("identifier")]
        public String Identifier { get; set; }
        [JsonProperty("name")]
        public String Name { get; set; }
    }

    public class PriorityRsp
    {
        [JsonProperty("id")]
        public Int32 Id { get; set; }
        [JsonProperty("name")]
        public String Name { get; set; }
        [JsonProperty("code")]
        public string Code { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
        /// <summary>
        /// Either a code or a message marks the entry as an error. TestConnection checks this only
        /// when the list holds exactly one entry.
        /// </summary>
        public bool IsError()
        {
            return !String.IsNullOrEmpty(Code) || !String.IsNullOrEmpty(Message);
        }
        public string ErrorMessage()
        {
            return $"ConnectWise API Error getting Priorities: {Code} {Message}";
        }
    }

    /// <summary>
    /// Unlike the other types, this one maps PascalCase JSON keys.
    /// </summary>
    public class CompanyInfoRsp
    {
        [JsonProperty("CompanyName")]
        public String CompanyName { get; set; }
        [JsonProperty("Codebase")]
        public String Codebase { get; set; }
        [JsonProperty("VersionCode")]
        public String VersionCode { get; set; }
        [JsonProperty("VersionNumber")]
        public String VersionNumber { get; set; }
        [JsonProperty("CompanyID")]
        public String CompanyID { get; set; }
        [JsonProperty("SiteUrl")]
        public String SiteUrl { get; set; }
    }

    /// <summary>
    /// Used both for the note-creation response and for listed notes. AddNote treats a non-null
    /// Code as failure, and GetResolutionNote reads Text.
    /// </summary>
    public class TicketNoteRsp
    {
        [JsonProperty("code")]
        public String Code { get; set; }

        [JsonProperty("message")]
        public String Message { get; set; }

        [JsonProperty("errors")]
        public String Errors { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("ticketId")]
        public int TicketId { get; set; }

        [JsonProperty("text")]
        public String Text { get; set; }
    }
}

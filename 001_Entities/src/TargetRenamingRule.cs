/*
 * Holds a target renaming rule record: the matching and replacement target strings, an optional
 * server and client, a precedence, an EEditState value, and MoveUp and MoveDown integers.
 */
using Common;
using Common.Enums;

namespace Entities
{
    public class TargetRenamingRule
    {
        [FieldName("targetgroup_id")]
        public int Id { get; set; }
        [FieldName("groupdesc")]
        public string GroupDesc { get; set; }
        [FieldName("matchingtarget")]
        public string MatchingTarget { get; set; }
        [FieldName("replacementtarget")]
        public string ReplacementTarget { get; set; }
        /// <summary>
        /// ServerId and ClientId are nullable, so a rule can be stored without a server id or a
        /// client id.
        /// </summary>
        [FieldName("server_id")]
        public int? ServerId { get; set; }
        [FieldName("serverfqname")]
        public string ServerFqName { get; set; }
        [FieldName("client_id")]
        public int? ClientId { get; set; }
        [FieldName("clientfqname")]
        public string ClientFqName { get; set; }
        [FieldName("precedence")]
        public int Precedence { get; set; }
        [FieldName("EditState")]
        public EEditState EditState { get; set; }
        [FieldName("MoveUp")]
        public int MoveUp { get; set; }
        [FieldName("MoveDown")]
        public int MoveDown { get; set; }
    }
}

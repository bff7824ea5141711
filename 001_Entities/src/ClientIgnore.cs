/*
 * Describes a time window during which a client is ignored. It holds start and end times, a
 * comment, who entered it, the optional client id and name, and OnlyIgnoreAlerting to limit the
 * ignore to alerting. EditState holds an EEditState value and CommitData an int, both also under
 * FieldName attributes.
 */
using System;
using Common;
using Common.Enums;

namespace Entities
{
    public class ClientIgnore
    {
        [FieldName("clientignore_id")]
        public int Id { get; set; }

        [FieldName("ignorestartdatetime")]
        public DateTime IgnoreStartdatetime { get; set; }

        [FieldName("ignoreenddatetime")]
        public DateTime IgnoreEnddatetime { get; set; }

        [FieldName("comment")]
        public string Comment { get; set; }

        [FieldName("onlyignorealerting")]
        public bool OnlyIgnoreAlerting { get; set; }

        [FieldName("enteredbyusername")]
        public string EnteredByUsername { get; set; }

        [FieldName("client_id")]
        public int? ClientId { get; set; }

        [FieldName("clientfqname")]
        public string ClientFqName { get; set; }

        [FieldName("EditState")]
        public EEditState EditState { get; set; }

        [FieldName("commitdata")]
        public int CommitData { get; set; }
    }
}

/*
 * Holds a target asset with its client and an optional ignore-until date. IgnoreUntilDate is null
 * when no such date is set.
 */
using Common;
using System;

namespace Entities
{
    public class TargetWithIgnoreDate
    {
        [FieldName("asset_id")]
        public int Id { get; set; }
        [FieldName("preferredassetname")]
        public string Name { get; set; }
        [FieldName("client_id")]
        public int ClientId { get; set; }
        [FieldName("clientfqname")]
        public string ClientName { get; set; }
        [FieldName("ignoreuntildatetime")]
        public DateTime? IgnoreUntilDate { get; set; }
    }
}

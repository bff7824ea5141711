/*
 * Plain property holders for audit data: AuditRecordListResponse wraps a list of AuditRecord, and
 * each record nests an AuditUserIdentity. Nothing here sets defaults, so unset properties stay
 * null or zero.
 */
using System.Collections.Generic;

namespace NetbackupREST
{
    public class AuditUserIdentity
    {
        public string UserName { get; set; }
        public string DomainName { get; set; }
        public long DomainType { get; set; }
        public string DomainTypeUniqueId { get; set; }
    }
    public class AuditRecord
    {
     
        public long CategoryId { get; set; }
        public long OperationId { get; set; }
        public long MessageId { get; set; }
        public string CategoryIdDisplayString { get; set; }
        public string OperationIdDisplayString { get; set; }
        public string MessageIdDisplayString { get; set; }
        public string Reason { get; set; }
        /// <summary>
        /// Stored as a raw long, and this code fixes no unit or epoch for it.
        /// </summary>
        public long AuditTime { get; set; }
        public AuditUserIdentity AuditUserIdentity { get; set; }
    }

    public class AuditRecordListResponse
    {
        public List<AuditRecord> AuditRecordList { get; set; }
    }
}

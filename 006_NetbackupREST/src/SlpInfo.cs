/*
 * Nested holders for storage lifecycle policy entries. SlpData wraps SlpAttributes, whose
 * OperationList holds operation items, each naming its storage, retention and window.
 */
namespace NetbackupREST
{

    public class SlpStorage
    {
        public string Name { get; set; }
    }
    public class RetentionPeriod
    {
        /// <summary>
        /// Unit is free text, and nothing here checks it against Value.
        /// </summary>
        public string Unit { get; set; }
        public long Value  { get; set; }
    }
    public class OperationListItem
    {
        public SlpStorage Storage { get; set; }
        /// <summary>
        /// Both index fields are plain longs, and nothing here checks them against positions in the
        /// list.
        /// </summary>
        public long SourceOperationIndex { get; set; }
        public string OperationType { get; set; }
        public string VolumePool { get; set; }
        public string ServerGroup { get; set; }
        public string RetentionType { get; set; }
        public RetentionPeriod RetentionPeriod { get; set; }
        public string AlternateReadServer { get; set; }
        public bool PreserveMultiplexing { get; set; }
        public long OperationIndex { get; set; }
        public string SlpWindowName { get; set; }
        public string SlpWindowClose { get; set; }
     }

    public class SlpAttributes
    {
        public string SlpName { get; set; }
        public long VersionNumber { get; set; }
        public long DuplicationPriority { get; set; }
        /// <summary>
        /// Declared with the full namespace because this file has no using directive.
        /// </summary>
        public System.Collections.Generic.List<OperationListItem> OperationList { get; set; }
    }
    public class SlpData
    {
        public SlpAttributes Attributes { get; set; }
    }
}

/*
 * Holds one job session: its id, sub-type, storage workflow and links to statistics, log and CSV
 * output.
 */
namespace SpectrumProtectPlus
{
    // Session data Structure
    public class Session
    {
        public string id { get; set; }
        public string subType { get; set; }
        /// <summary>
        /// start, end, duration and expirationTime are stored as longs.
        /// </summary>
        public long start { get; set; }
        public long end { get; set; }
        public long duration { get; set; }
        public long expirationTime { get; set; }
        public string storageworkflowId { get; set; }
        public string storageworkflowName { get; set; }
        public string storageworkflowHref { get; set; }
        public string statistics { get; set; }
        public string log { get; set; }
        public string csv { get; set; }
    }
}

using Common;

namespace Entities
{
    /// <summary>
    /// Row of a server group: id, name and description.
    /// </summary>
    public class ServerGroup
    {
        /// <summary>
        /// Corresponds to ServerGroup.ServerGroupId
        /// </summary>
        [FieldNameAttribute("servergroup_id")]
        public int ID { get; set; }

        /// <summary>
        /// Corresponds to ServerGroup.Name
        /// </summary>
        [FieldNameAttribute("servergroupname")]
        public string Name { get; set; }

        /// <summary>
        /// Corresponds to ServerGroup.Desc
        /// </summary>
        [FieldNameAttribute("servergroupdesc")]
        public string Desc { get; set; }
    }
}

/*
 * Describes one media pool: its id, name, server id, type name and backup type id, each property
 * tagged with the column name FieldName gives it.
 */
using Common;

namespace Entities
{
    public class MediaPool
    {
        [FieldName("mediapool_id")]
        public int Id { get; set; }
        
        [FieldName("mediapoolname")]
        public string Name { get; set; }
        
        [FieldName("server_id")]
        public int ServerId { get; set; }
        
        [FieldName("mediapooltypename")]
        public string TypeName { get; set; }

        [FieldName("backuptype_id")]
        public int BackuptypeId { get; set; }
    }
}

/*
 * Named block of UI metadata: an id, a name and the data text, tied by FieldName to uimetadata_id,
 * metadataname and metadata.
 */
using Common;

namespace Entities
{
    public class UIMetadata
    {
        [FieldName("uimetadata_id")]
        public int Id
        {
            get;set;
        }

        [FieldName("metadataname")]
        public string Name
        {
            get;set;
        }

        [FieldName("metadata")]
        public string Data
        {
            get;set;
        }
    }
}

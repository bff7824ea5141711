/*
 * A named block of UI metadata, kept as an id, a name and an unparsed Data string.
 */
using System;
using Common;

namespace Entities
{
    public class UIMetadata
    {
        [FieldName("uimetadata_id")]
        public int Id { get; set; }

        [FieldName("metadataname")]
        public String Name { get; set; }

        [FieldName("metadata")]
        public String Data { get; set; }

    }
}

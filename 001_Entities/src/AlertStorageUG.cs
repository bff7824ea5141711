/*
 * Holds an alert's id, configuration id, insertion time and an XML text presentation, with no
 * FieldName attributes.
 */
using System;

namespace Entities
{
    public class AlertStorageUG
    {
        public int AlertId { get; set; }
        public int AlertConfigId { get; set; }

        public DateTime InsertionTimeUtc { get; set; }

        public string XmlPresentation { get; set; }
    }
}

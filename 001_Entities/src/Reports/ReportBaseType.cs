/*
 * Describes a report base type by id, GUID and name, together with its data schema's GUID, name
 * and XML. Each property is bound to a column through FieldName.
 */
namespace Entities.Reports {
using System;
using Common;

    public class ReportBaseType
    {
        [FieldName("reportbasetype_id")]
        public int Id { get; set; }

        [FieldName("reportbasetype_guid")]
        public Guid GUID { get; set; }

        [FieldName("reportbasetype_name")]
        public string Name { get; set; }

        [FieldName("reportdataschema_guid")]
        public Guid DataSchemaGUID { get; set; }

        [FieldName("reportdataschema_name")]
        public string DataSchemaName { get; set; }

        [FieldName("reportdataschema_xml")]
        public string DataSchemaXML { get;  set; }
    }
}

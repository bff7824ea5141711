/*
 * Holds one report set's id, name, tag and description, each bound to a result column by its
 * FieldName attribute. It has no behavior.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Common;

namespace Entities.Group
{
    public class ZReportSetEntity
    {
        #region Properties

        [FieldName("reportset_id")]
        public int Id { get; set; }

        [FieldName("reportsetname")]
        public string Name { get; set; }

        [FieldName("reportsettag")]
        public string Tag { get; set; }

        [FieldName("reportsetdesc")]
        public string Description { get; set; }

        #endregion
    }
}

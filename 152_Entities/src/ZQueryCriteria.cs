/*
 * One named criterion with an int qualifier and a string value.
 */
using Common;

namespace Entities
{
    public class ZQueryCriteria
    {
        /// <summary>
        /// ID reads querycriteriaset_id, the same field name as BaseReport.CriteriaSetId.
        /// </summary>
        [FieldName("querycriteriaset_id")]
        public int ID
        {
            get;
            set;
        }

        [FieldName("criterianame")]
        public string Name
        {
            get;
            set;
        }
        [FieldName("criteriaqualifier")]
        public int Qualifier
        {
            get;
            set;
        }
        [FieldName("criteriavalue")]
        public string Value
        {
            get;
            set;
        }
    }
}

/*
 * Describes one rule: id, evaluation order, name, client search pattern, criteria set id, optional
 * owner, price list, SLA profile and time zone, group id and search filter.
 */
using Common;

namespace Entities
{
    public class Rule
    {
        [FieldName("rule_id")]
        public int ID { get; set; }

        [FieldName("evaluationorder")]
        public int EvaluationOrder { get; set; }

        [FieldName("rulename")]
        public string Name { get; set; }

        [FieldName("spclientsearchpattern")]
        public string ClientSQL { get; set; }

        [FieldName("querycriteriaset_id")]
        public int QcsID { get; set; }

        [FieldName("owner_id")]
        public int? OwnerID { get; set; }

        [FieldName("pricelist_id")]
        public int? PriceListID { get; set; }

        [FieldName("slaprofile_id")]
        public int? SlaProfileID { get; set; }

        /// <summary>
        /// The FieldName tag sits on the protected field, not on the TimeZoneID property, so the
        /// raw field is what carries the name.
        /// </summary>
        [FieldName("timezone_id")]
        protected int? timeZoneID;

        public int? TimeZoneID {
            get { return timeZoneID; }
            set {
                // A value of -1 is turned into null, so setting -1 and then reading gives null.
                // Any other value, including null, is stored as given.
                if (value == -1)
                {
                    timeZoneID = null;
                }
                else
                {
                    timeZoneID = value;
                }
            }
        }

        [FieldName("group_id")]
        public int GroupID { get; set; }

        [FieldName("search_filter")]
        public string SearchFilter { get;  set; }
    }
}

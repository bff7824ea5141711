/*
 * Names one alert outcome type by id, name and description. Its outcometype_id field name matches
 * AlertConfig.OutcomeTypeId.
 */
using Common;

namespace Entities
{
    public class AlertOutcomeType
    {
        [FieldName("outcometype_id")]
        public int AlertOutcomeTypeID { get; set; }

        [FieldName("outcome_name")]
        public string AlertOutcomeTypeName { get; set; }

        [FieldName("description")]
        public string AlertOutcomeTypeDescription { get; set; }
    }
}

/*
 * Carries two alert state ids side by side, read from alertstate_id_neg and alertstate_id_pos.
 */
using Common;

namespace Entities
{
    public class NewAlertState
    {
        [FieldName("alertstate_id_neg")]
        public int AlertStateIdNeg { get; set; }

        [FieldName("alertstate_id_pos")]
        public int AlertStateIdPos { get; set; }
    }
}

/*
 * Maps each data-reader row to a SlaProfileRuleEntity for SlaProfileRuleDAL using the generic
 * ReadObject.
 */
using Entities;

namespace DAL
{
    public class SlaProfileRuleMaterializer : MaterializatorBase<SlaProfileRuleEntity>
    {
        protected override SlaProfileRuleEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<SlaProfileRuleEntity>();
        }
    }
}

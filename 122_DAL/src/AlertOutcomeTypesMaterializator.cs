/*
 * Builds one AlertOutcomeType from the reader's current row by delegating to its generic
 * ReadObject.
 */
using Entities;

namespace DAL
{
    public class AlertOutcomeTypesMaterializator : MaterializatorBase<AlertOutcomeType>
    {
        protected override AlertOutcomeType ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<AlertOutcomeType>();
        }
    }
}

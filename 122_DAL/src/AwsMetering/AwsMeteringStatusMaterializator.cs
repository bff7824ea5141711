/*
 * Maps each result row onto an AwsMeteringStatus object; AwsMeteringDAL uses it as its row mapper.
 */
using Common;

namespace DAL.AwsMetering
{
    public class AwsMeteringStatusMaterializator : MaterializatorBase<Entities.AwsMetering.AwsMeteringStatus>
    {
        protected override Entities.AwsMetering.AwsMeteringStatus ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Entities.AwsMetering.AwsMeteringStatus>();
        }
    }
}

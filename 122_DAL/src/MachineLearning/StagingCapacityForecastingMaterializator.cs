/*
 * Maps each reader row to a StagingCapacityForecasting entity through the adapter's generic
 * ReadObject, for StagingCapacityForecastingDAL.
 */
using FrameWork.Core;
using DAL.Core;
using Entities;

namespace DAL.MachineLearning
{
    public class StagingCapacityForecastingMaterializator : MaterializatorBase<StagingCapacityForecasting>
    {
        protected override StagingCapacityForecasting ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<StagingCapacityForecasting>();
        }
    }
}

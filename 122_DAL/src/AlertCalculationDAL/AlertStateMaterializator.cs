using Common;
using Entities;

namespace DAL.AlertCalculationDAL
{
    /// <summary>
    /// MaterializatorBase class for Mapping raw SQL Server data to AlertAssetState object.
    /// </summary>
    public class AlertStateMaterializator : MaterializatorBase<AlertAssetState>
    {
        /// <summary>
        /// Entry point of the mapping.
        /// </summary>
        /// <param name="dataReader">Template reading the database</param>
        /// <returns>AlertAssetState object created from database result.</returns>
        protected override AlertAssetState ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<AlertAssetState>();
        }
    }
}

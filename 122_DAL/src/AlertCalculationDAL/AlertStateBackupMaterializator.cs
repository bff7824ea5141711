using Common;
using Entities;

namespace DAL.AlertCalculationDAL
{
    /// <summary>
    /// MaterializatorBase class for Mapping raw SQL Server data to AlertAssetStateBackup object.
    /// </summary>
    public class AlertStateBackupMaterializator : MaterializatorBase<AlertAssetStateBackup>
    {
        /// <summary>
        /// Entry point of the mapping.
        /// </summary>
        /// <param name="dataReader">Template reading the database</param>
        /// <returns>AlertAssetStateBackup object created from database result.</returns>
        protected override AlertAssetStateBackup ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<AlertAssetStateBackup>();
        }
    }
}

using Common;
using Entities;

namespace DAL.AlertCalculationDAL
{
    /// <summary>
    /// MaterializatorBase class for Mapping raw SQL Server data to NewAlertState object.
    /// </summary>
    public class NewAlertStateMaterializator : MaterializatorBase<NewAlertState>
    {
        /// <summary>
        /// Entry point of the mapping.
        /// </summary>
        /// <param name="dataReader">Template reading the database</param>
        /// <returns>NewAlertState object created from database result.</returns>
        protected override NewAlertState ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<NewAlertState>();
        }
    }
}

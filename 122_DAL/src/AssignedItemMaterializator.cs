using System;
using System.Data.SqlClient;
using Common;
using Common.NLogLogger;
using Entities;

namespace DAL
{
    /// <summary>
    /// Represents class for the AssignedItem(server to zone assignment) data materialization
    /// </summary>
    public class AssignedItemMaterializator : MaterializatorBase<Entities.AssignedItem>
    {
        #region Single object materialization
        /// <summary>
        /// Method for reading a single item from the DataReader and mapping it to the concrete entity object
        /// </summary>
        /// <param name="dataReader">Reader with the read data from the database</param>
        /// <returns>Materialized and populated object from the database</returns>
        protected override Entities.AssignedItem ReadSingleObject(DataReaderAdapter dataReader)
        {
            // No mapping of its own; every field of AssignedItem comes from ReadObject on the
            // current row.
            return dataReader.ReadObject<Entities.AssignedItem>();
        }
        #endregion
    }
}

using Common;
using System;
using System.Data.SqlClient;
using Common.NLogLogger;
using Entities;

namespace DAL
{
    /// <summary>
    /// Represents class for the ClientZone data materialization
    /// </summary>
    public class ClientZoneMaterializator : MaterializatorBase<Entities.ClientZone>
    {
        #region Single object materialization
        /// <summary>
        /// Method for reading a single item from the DataReader and mapping it to the concrete entity object
        /// </summary>
        /// <param name="dataReader">Reader with the read data from the database</param>
        /// <returns>Materialized and populated object from the database</returns>
        protected override Entities.ClientZone ReadSingleObject(DataReaderAdapter dataReader)
        {
            // No mapping of its own; every field of ClientZone comes from ReadObject on the
            // current row.
            return dataReader.ReadObject<Entities.ClientZone>();
        }
        #endregion
    }
}

using System;
using System.Data.SqlClient;
using Common;
using Common.NLogLogger;
using Entities;

namespace DAL
{
    /// <summary>
    /// Represents class for the Storage Utilization data materialization
    /// </summary>
    public class AlertStorageUGMaterializator : MaterializatorBase<Entities.AlertStorageUG>
    {
        #region Single object materialization
        /// <summary>
        /// Method for reading a single item from the DataReader and mapping it to the concrete entity object
        /// </summary>
        /// <param name="dr">Reader with the read data from the database</param>
        /// <returns>Materialized and populated object from the database</returns>
        protected override Entities.AlertStorageUG ReadSingleObject(DataReaderAdapter dr)
        {
            // No mapping of its own; every field comes from ReadObject for AlertStorageUG.
            return dr.ReadObject<Entities.AlertStorageUG>();
        }
        #endregion
    }
}

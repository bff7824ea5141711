/*
 * Base data access for storage-unit models. It holds the SQL timeout that derived classes such as
 * SizeForecastDAL reuse. It lists storage units for a given inactive-days value and fetches the
 * size history of one unit on one server, converting the first DataSet table to typed lists
 * through a JSON round-trip. Both size reads make the same StorageUnitDAL query.
 * GetStorageUnitSizesByStorageUnit logs progress and raises the caller's ref flag on failure,
 * while GetStorageSizesToUpdateModel only logs and returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Selrifen.MachineLearning.DTO;
using Common;
using DAL;
using DAL.MachineLearning;
using Newtonsoft.Json;

namespace Selrifen.MachineLearning.DataAccess
{
    public class StorageDAL
    {
        /// <summary>
        /// Derived classes read this field and pass it to their own StorageUnitDAL calls.
        /// </summary>
        public readonly int _sqlTimeOut;

        public StorageDAL(int sqlTimeOut)
        {
            _sqlTimeOut = sqlTimeOut;
        }

        /// <summary>
        /// Any exception, including a DataSet without tables, is logged and returned as an empty
        /// list.
        /// </summary>
        public List<AIStorageUnit> GetStorageUnits(int inactiveDaysBack)
        {
            try
            {
                DataSet dsStorageUnits = StorageUnitDAL.Instance.GetStorageUnits(inactiveDaysBack, _sqlTimeOut);
                if (dsStorageUnits?.Tables[0] == null)
                    return new List<AIStorageUnit>();

                var dataTable = dsStorageUnits.Tables[0];
                var json = JsonConvert.SerializeObject(dataTable);
                var ret = JsonConvert.DeserializeObject<List<AIStorageUnit>>(json);
                return ret;
            }
            catch (Exception ex)
            {
                Log.Error("Error on GetStorageUnits", ex);
                return new List<AIStorageUnit>();
            }
        }

        /// <summary>
        /// gotError is only ever set to true and never reset, so one flag can be shared across
        /// several units and checked once afterwards. An empty list with the flag still false means
        /// the unit simply has no sizes.
        /// </summary>
        public List<AIStorageUnitSizeDto> GetStorageUnitSizesByStorageUnit(int serviceId, string storageUnitPath, int serverId, ref bool gotError)
        {
            try
            {
                Log.Debug("Getting Sizes for StorageUnit: " + storageUnitPath);
                DataSet dsSizes = StorageUnitDAL.Instance.GetStorageSizesToUpdateModel(serviceId, storageUnitPath, serverId, _sqlTimeOut);
                if (dsSizes?.Tables[0] == null)
                    return new List<AIStorageUnitSizeDto>();

                Log.Debug("Getting Jobs  Done for StorageUnit: " + storageUnitPath);
                var dataTable = dsSizes.Tables[0];
                var json = JsonConvert.SerializeObject(dataTable);
                var ret = JsonConvert.DeserializeObject<List<AIStorageUnitSizeDto>>(json);
                return ret;
            }
            catch (Exception ex)
            {
                gotError = true;
                Log.Error("Error getting JobsByClient for StorageUnit:" + storageUnitPath + ". It will be trained the next execution.", ex);
                return new List<AIStorageUnitSizeDto>();
            }
        }

        /// <summary>
        /// Same query and mapping as the method above, but a failure leaves no flag, so callers
        /// cannot tell an error from an empty history.
        /// </summary>
        public List<AIStorageUnitSizeDto> GetStorageSizesToUpdateModel(int serviceId, string storageUnitPath, int serverId)
        {
            try
            {
                DataSet dsSizes = StorageUnitDAL.Instance.GetStorageSizesToUpdateModel(serviceId, storageUnitPath, serverId, _sqlTimeOut);
                if (dsSizes?.Tables[0] == null)
                    return new List<AIStorageUnitSizeDto>();

                var json =  JsonConvert.SerializeObject(dsSizes.Tables[0]);
                var ret =  JsonConvert.DeserializeObject<List<AIStorageUnitSizeDto>>(json);
                return ret;
            }
            catch (Exception ex)
            {
                Log.Error("Error on GetStorageSizesToUpdateModel", ex);
                return new List<AIStorageUnitSizeDto>();
            }
        }
    }
}

using Common;
using Entities;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL.AlertCalculationDAL
{
    ///<summary>
    ///DAL Class for AlertAssetStateBackup object. It contains the
    ///methods to read alert asset state backup data.
    ///</summary>
    public class AlertStateBackupDAL : ItemDAO<AlertAssetStateBackup, AlertStateBackupMaterializator>
    {
        /// <summary>
        /// Hidden constructor of the DataAccessLayer
        /// </summary>
        protected AlertStateBackupDAL()
        {
        }

        /// <summary>
        /// Object for access to the single instance of this class.
        /// </summary>
        public new static AlertStateBackupDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AlertStateBackupDAL();
                }
                return _instance as AlertStateBackupDAL;
            }
        }

        /// <summary>
        /// Get all AlertAssetStateBackup objects for a given Alert Config.
        /// </summary>
        /// <param name="alertconfig_id">Alert configuration ID</param>
        /// <returns>List of AlertAssetStateBackup objects</returns>
        public List<AlertAssetStateBackup> GetAlertAssetStateBackupsForConfig(int alertconfig_id)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@alertconfig_id", System.Data.SqlDbType.Int, alertconfig_id);

            return Execute_GetList("UmpGetAlertAssetStateBackups", parameters);
        }
    }
}

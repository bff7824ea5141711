using Common;
using Common.Enums;
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// Access to criteria information.
    /// </summary>
    public sealed class ZQueryCriteriaDAL: ItemDAO<ZQueryCriteria, ZQueryCriteriaMaterializator>
    {
        private ZQueryCriteriaDAL()
        {
        }

        /// <summary>
        /// Static instance.
        /// </summary>
        public static ZQueryCriteriaDAL Instance
        {
            get
            {
                // Built on first access through the nested creator class.
                return ZQueryCriteriaDALCreator.instance;
            }
        }

        #region Public methods

        /// <summary>
        /// Calls a stored procedure to create a new cloud query 
        /// criteria set and returns the id
        /// </summary>
        /// <returns></returns>
        public int AddSet()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // The only parameter, so [Count - 1] below is this output.
            parameters.AddOutputParameter("@queryCriteriaSetId", SqlDbType.Int);
            Execute_StoredProcedure("UmpAddZQueryCriteriaSet", parameters);
            int ret = (int)parameters[parameters.Count - 1].Value;
            Log.Info("Adding query criteria set with ID: " + ret.ToString());
            return ret;
        }

        /// <summary>
        /// Calls a stored procedure to add criteria to a cloud query set
        /// </summary>
        public void Add( ZQueryCriteria zqc)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // zqc.ID holds the set ID, not the criterion's own ID, so it must come from AddSet or
            // an existing set.
            parameters.AddInputParameter("@queryCriteriaSetId", SqlDbType.Int, zqc.ID);
            parameters.AddInputParameter("@criteriaName", SqlDbType.VarChar, zqc.Name);
            parameters.AddInputParameter("@criteriaQualifier", SqlDbType.Int, zqc.Qualifier);
            parameters.AddInputParameter("@criteriaValue", SqlDbType.VarChar, zqc.Value);
            Log.Info("Adding query criteria items for set ID: " + zqc.ID.ToString() + ", " + zqc.Name + ", " + zqc.Value);
            Execute_StoredProcedure("UmpAddZQueryCriteria", parameters);
        }

        /// <summary>
        ///  Calls a stored procedure to remove cloud criteria
        /// </summary>
        /// <param name="id"></param>
        public void Delete(int id)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@queryCriteriaSetId", SqlDbType.Int, id);
            Log.Info("Deleting query criteria items for set ID: " + id.ToString());
            // The rows returned are ignored; the list call is used only to run the procedure.
            Execute_GetList("UmpDeleteZQueryCriteriaSetById", parameters);
        }

        /// <summary>
        ///  Calls a stored procedure to get the highest criteria id
        /// </summary>
        public int GetMaxId()
        {
            Log.Info("Getting max ZQueryCriteria ID");
            // The id the procedure selects; no parameters are passed.
            return Execute_ScalarStoredProcedure<int>("UmpGetMaxZQueryCriteriaSetId", null);
        }

        /// <summary>
        ///  Calls a stored procedure to get the list of cloud criteria
        /// </summary>
        /// <param name="id">Search criteria id</param>
        /// <returns></returns>
        public List<ZQueryCriteria> GetZQueryCriteriaSetById(int id)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@queryCriteriaSetId", SqlDbType.Int, id);
            Log.Info("Retreving query criteria items for set ID: " + id.ToString());
            return Execute_GetList("UmpGetZQueryCriteriaSetById", parameters);
        }
		#endregion
		 
		#region UmpDALCreator-class

        /// <summary>
        /// SingleTonUmpDALCreator
        /// </summary>
        private class ZQueryCriteriaDALCreator
        {
            //Explicit static constructor to tell C# compiler
            //not to mark type as beforefieldinit
            static ZQueryCriteriaDALCreator()
            {
            }
            internal static readonly ZQueryCriteriaDAL instance = new ZQueryCriteriaDAL();
        }
        #endregion

    }
}

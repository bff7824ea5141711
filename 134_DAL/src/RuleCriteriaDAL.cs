/*
 * Stores rule criteria as XML through four stored procedures: fetch by id, add, update and delete.
 * Unlike the other DALs, its single object comes from a static field in a nested class rather than
 * from a null check.
 */
using System;
using System.Collections.Generic;
using Entities;
using System.Data.SqlClient;

namespace DAL
{
    public class RuleCriteriaDAL : ItemDAO<RuleCriteria,RuleCriteriaMaterializator>
    {
        #region Constructor
        /// <summary>
        /// Private, so Instance is the only way to obtain the object.
        /// </summary>
        private  RuleCriteriaDAL()
            
        {
        }
        #endregion
        #region Singleton
        public static new RuleCriteriaDAL Instance 
        {
            get{
                return RuleCriteriaDALCreator.instance;
            }
        }

        /// <summary>
        /// The runtime initializes this nested class's static field once, no later than the first
        /// read through Instance.
        /// </summary>
        private class RuleCriteriaDALCreator
        {
            internal readonly static RuleCriteriaDAL instance = new RuleCriteriaDAL();
        }
        #endregion

        /// <summary>
        /// Retrieves a rule critera object
        /// </summary>
        /// <param name="id"> The id associated to the rule criteria object in the database</param>
        /// <returns></returns>
        public RuleCriteria GetById(Int32 id)
        {
            List<SqlParameter> SQLParams = new List<SqlParameter>();

            SQLParams.AddInputParameter("@rulecriteria_id", System.Data.SqlDbType.Int, id);
            return Execute_Get("UmpGetRuleCriteria", SQLParams);
        }

        public int Add(RuleCriteria rc)
        {
            List<SqlParameter> SQLParams = new List<SqlParameter>();

            SQLParams.AddInputParameter("@rulecriteria_xml", System.Data.SqlDbType.Xml, rc.CriteriaXML);
            // The output parameter is added last so that the return statement can read the new id
            // by position.
            SQLParams.AddOutputParameter("@rulecriteria_id", System.Data.SqlDbType.Int); 
            Execute_StoredProcedure("UmpAddRuleCriteria", SQLParams);

            // The id assigned by the procedure comes back in the output parameter and is cast to
            // int.
            return (int)SQLParams[SQLParams.Count - 1].Value;
        }

        public void Delete(int id)
        {
            List<SqlParameter> SQLParams = new List<SqlParameter>();

            SQLParams.AddInputParameter("@rulecriteria_id", System.Data.SqlDbType.Int, id);

            Execute_StoredProcedure("UmpDeleteRuleCriteria", SQLParams);
        }

        public void Update(RuleCriteria rc)
        {
            List<SqlParameter> SQLParams = new List<SqlParameter>();

            // Sends the id together with the complete CriteriaXML.
            SQLParams.AddInputParameter("@rulecriteria_id", System.Data.SqlDbType.Int, rc.ID);
            SQLParams.AddInputParameter("@rulecriteria_xml", System.Data.SqlDbType.Xml, rc.CriteriaXML);
            Execute_StoredProcedure("UmpUpdateRuleCriteria", SQLParams);
        }
   
    }
}

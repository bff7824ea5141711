/*
 * Lists every alert calculation type by running UmpGetAllAlertConfigTypeCalculation without
 * parameters, through a shared instance created on first use of Instance.
 */
using Entities;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    public class AlertConfigTypeCalculationDAL : ItemDAO<AlertConfigTypeCalculation, AlertConfigTypeCalculationMaterializator>
    {
        protected AlertConfigTypeCalculationDAL() : base()
        {
        }

        public static AlertConfigTypeCalculationDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AlertConfigTypeCalculationDAL();
                }

                return _instance as AlertConfigTypeCalculationDAL;
            }
        }

        /// <summary>
        /// Sends an empty parameter list; each result row becomes one AlertConfigTypeCalculation.
        /// </summary>
        public List<AlertConfigTypeCalculation> GetAlertConfigTypeCalculations(string userSid)
        {
            List<AlertConfigTypeCalculation> calcTypes = Execute_GetList("UmpGetAllAlertConfigTypeCalculation", new List<SqlParameter>());
            return calcTypes;
        }
    }
}

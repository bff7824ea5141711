/*
 * Reads integration-type records from the database, either one by id or the full list, and maps
 * rows to TypeIntegrationTicketingSystem. This is the same entity that
 * TypeIntegrationTicketingSystemData builds in memory.
 */
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL.TicketingAPIDAL
{
    public class TypeIntegrationTicketingSystemDal : ItemDAO<TypeIntegrationTicketingSystem,
        Materializator<TypeIntegrationTicketingSystem>>
    {
        protected TypeIntegrationTicketingSystemDal()
        {
        }

        public static TypeIntegrationTicketingSystemDal Instance
        {
            get
            {
                if (_instance is null)
                {
                    _instance = new TypeIntegrationTicketingSystemDal();
                }
                return (TypeIntegrationTicketingSystemDal)_instance;
            }
        }

        public TypeIntegrationTicketingSystem GetTypeIntegrationTicketingSystemById(int typeIntegration_id)
        {
            List<SqlParameter> _params = new List<SqlParameter>();
            _params.AddInputParameter("@typeIntegration_id", SqlDbType.Int, typeIntegration_id);
            return Execute_Get("GetTypeIntegrationTicketingSystemById", _params);
        }


        /// <summary>
        /// Takes no parameters and returns every row the procedure yields.
        /// </summary>
        public List<TypeIntegrationTicketingSystem> GetListTypeIntegrationTicketingSystem()
        {
            return Execute_GetList("GetListTypeIntegrationTicketingSystem");
        }

    }
}

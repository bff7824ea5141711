/*
 * Reads the custom-field definitions for one integration type from a stored procedure and maps
 * each row to TicketTypeIntegrationCustomField. The type id is sent under the same
 * @typeIntegration_id parameter name that TypeIntegrationTicketingSystemDal uses for its lookup.
 */
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL.TicketingAPIDAL
{
    /// <summary>
    /// Declares generic methods to retrieve information from database, generally a collection of entities.
    /// </summary>
    public class TicketTypeIntegrationCustomFieldSystemDal : ItemDAO<TicketTypeIntegrationCustomField,
        Materializator<TicketTypeIntegrationCustomField>>
    {
        protected TicketTypeIntegrationCustomFieldSystemDal()
        {
        }

        public static TicketTypeIntegrationCustomFieldSystemDal Instance
        {
            get
            {
                // The instance is created lazily on the first read and cached in the inherited
                // static _instance field.
                if (_instance is null)
                {
                    _instance = new TicketTypeIntegrationCustomFieldSystemDal();
                }
                return (TicketTypeIntegrationCustomFieldSystemDal)_instance;
            }
        }

        public List<TicketTypeIntegrationCustomField> GetTypeTicketingIntegrationCustomFieldsById(int typeIntegration_id)
        {
            List<SqlParameter> _params = new List<SqlParameter>();
            // One call returns every row the procedure yields for that type, as a list.
            _params.AddInputParameter("@typeIntegration_id", SqlDbType.Int, typeIntegration_id);
            return Execute_GetList("GetTypeTicketingIntegrationCustomFieldsById", _params);
        }
    }
}

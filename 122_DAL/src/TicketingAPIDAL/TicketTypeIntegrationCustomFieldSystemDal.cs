/*
 * Reads the custom fields attached to one ticketing type integration, using the generic
 * Materializator<TicketTypeIntegrationCustomField> instead of a dedicated row mapper. The instance
 * lives in the static _instance member of ItemDAO closed over this entity and materializer, which
 * is why the accessor spells out the full generic type.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Entities;
using Extensions = Common.Extensions;



/// <summary>
/// Ticketing CustomField System DAL
/// </summary>
namespace DAL.TicketingAPIDAL
{
    public class TicketTypeIntegrationCustomFieldSystemDal : ItemDAO<TicketTypeIntegrationCustomField, Materializator<TicketTypeIntegrationCustomField>>
    {
        protected TicketTypeIntegrationCustomFieldSystemDal() { }
        public static TicketTypeIntegrationCustomFieldSystemDal Instance
        {
            get
            {
                // Created on first access and reused afterwards through the same generic static
                // slot.
                if (ItemDAO<TicketTypeIntegrationCustomField, Materializator<TicketTypeIntegrationCustomField>>._instance == null)
                {
                    ItemDAO<TicketTypeIntegrationCustomField, Materializator<TicketTypeIntegrationCustomField>>._instance = new TicketTypeIntegrationCustomFieldSystemDal();
                }
                return (TicketTypeIntegrationCustomFieldSystemDal)ItemDAO<TicketTypeIntegrationCustomField, Materializator<TicketTypeIntegrationCustomField>>._instance;
            }
        }

        public List<TicketTypeIntegrationCustomField> GetTypeTicketingIntegrationCustomFieldsById(int typeIntegration_id)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@typeIntegration_id", SqlDbType.Int, typeIntegration_id);
            // Returns the matching rows as a list; the id passed is the type integration's, not a
            // custom field's.
            return this.Execute_GetList("GetTypeTicketingIntegrationCustomFieldsById", paramList);
        }

    }



}

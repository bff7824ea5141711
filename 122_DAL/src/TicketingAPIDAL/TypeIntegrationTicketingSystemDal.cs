/*
 * Reads ticketing type integration records, either one by id or all together, mapped through the
 * generic Materializator<TypeIntegrationTicketingSystem>. Like the custom field DAL, it keeps its
 * lazily created instance in ItemDAO's static _instance for this exact generic closure.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Entities;
using Extensions = Common.Extensions;



/// <summary>
/// Ticketing Integration System DAL
/// </summary>
namespace DAL.TicketingAPIDAL
{
    public class TypeIntegrationTicketingSystemDal : ItemDAO<TypeIntegrationTicketingSystem, Materializator<TypeIntegrationTicketingSystem>>
    {
        protected TypeIntegrationTicketingSystemDal() { }
        public static TypeIntegrationTicketingSystemDal Instance
        {
            get
            {
                // Created on first access and reused afterwards through the same generic static
                // slot.
                if (ItemDAO<TypeIntegrationTicketingSystem, Materializator<TypeIntegrationTicketingSystem>>._instance == null)
                {
                    ItemDAO<TypeIntegrationTicketingSystem, Materializator<TypeIntegrationTicketingSystem>>._instance = new TypeIntegrationTicketingSystemDal();
                }
                return (TypeIntegrationTicketingSystemDal)ItemDAO<TypeIntegrationTicketingSystem, Materializator<TypeIntegrationTicketingSystem>>._instance;
            }
        }

        public TypeIntegrationTicketingSystem GetTypeIntegrationTicketingSystemById(int typeIntegration_id)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@typeIntegration_id", SqlDbType.Int, typeIntegration_id);
            // Execute_Get yields a single materialized record for the given type integration id.
            return this.Execute_Get("GetTypeIntegrationTicketingSystemById", paramList);
        }

        public List<TypeIntegrationTicketingSystem> GetListTypeIntegrationTicketingSystem()
        {
            // No parameters are passed; this uses the Execute_GetList overload that takes no
            // parameter list.
            return this.Execute_GetList("GetListTypeIntegrationTicketingSystem");
        }
    }



}

/*
 * Returns the full list of ServerWithScheduleGroupProperties entities through a lazily created
 * singleton. It passes the name UmpSelectServerWithScheduleGroupPropertiesList to the inherited
 * Execute_GetList, and ServerWithScheduleGroupPropertiesMaterializator turns each returned row
 * into an entity.
 */
using System.Collections.Generic;

namespace DAL
{
    public class ServerWithScheduleGroupPropertiesDAL : ItemDAO<Entities.ServerWithScheduleGroupProperties, ServerWithScheduleGroupPropertiesMaterializator>
    {
        protected ServerWithScheduleGroupPropertiesDAL()
        {
        }
        public static ServerWithScheduleGroupPropertiesDAL Instance
        {
            get
            {
                // The instance is built on the first access and then reused.
                if (_instance == null)
                {
                    _instance = new ServerWithScheduleGroupPropertiesDAL();
                }

                return (ServerWithScheduleGroupPropertiesDAL)_instance;
            }
        }

        /// <summary>
        /// Returns a list of ServerWithScheduleGroupProperties entity.
        /// </summary>
        /// <returns></returns>
        public List<Entities.ServerWithScheduleGroupProperties> GetServerWithScheduleGroupPropertiesList()
        {
            return Execute_GetList("UmpSelectServerWithScheduleGroupPropertiesList");
        }
    }
}

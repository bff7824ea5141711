/*
 * Creates a command request object for the given type id by passing the call straight to the data
 * layer.
 */
using Entities.EditableListClasses.EditableLists;
using Entities;
using DAL;

namespace BLL
{
    public class CommandRequestObjectBLL
    {
        public static CommandRequestObject CreateCommandObject(int commandObjecTypeId)
        {
            return CommandRequestObjectDAL.Instance.CreateCommandObject( commandObjecTypeId);
       
        }
    }
}

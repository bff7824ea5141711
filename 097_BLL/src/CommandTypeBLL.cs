/*
 * Looks up a command type by its name through the data layer.
 */
using Entities;
using DAL;

namespace BLL
{
    public class CommandTypeBLL
    {
        public static CommandType GetCommandTypeByName(string name)
        {
            return CommandTypeDAL.Instance.GetCommandTypeByName(name);
        }
    }
}

/*
 * Reads a schedule group id and a command type from a SelrifenEventParam's dictionary, which is
 * loaded either from a Row XML node or by sharing an existing instance's dictionary.
 */
using System;
using System.Xml;

namespace TormeVan
{
    public class SelrifenEventParamEditSchedule : SelrifenEventParam
    {
        const string serverId = "ScheduleGroupId";
        const string commandType = "CommandType";

        public int? ScheduleId
        {
            get
            {
                int id = 0;
                // A missing or non-numeric ScheduleGroupId gives null, while "7" gives 7.
                if (parameters.ContainsKey(serverId)
                    && int.TryParse(parameters[serverId], out id))
                {
                    return id;
                }
                else
                {
                    return null;
                }
            }
        }

        public string Command
        {
            get
            {
                if (parameters.ContainsKey(commandType))
                {
                    return parameters[commandType];
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        public SelrifenEventParamEditSchedule(XmlNode node) : base(node)
        {
        }

        public SelrifenEventParamEditSchedule(SelrifenEventParam param)
        {
            // Shares param's dictionary by reference, so edits through either object are seen by
            // both.
            parameters = param.Parameters;
        }
    }
}

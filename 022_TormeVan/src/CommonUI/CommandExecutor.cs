using System;
using System.Collections.Generic;
using System.Linq;

namespace TormeVan.CommonUI
{
    /// <summary>
    /// Runs a menu action's server command (RunServerAction) for the rows it was given: each row names a backup
    /// server (ServerId) and may name the command type to run on it (CommandType; else the action's command).
    /// </summary>
    public static class CommandExecutor
    {
        public static void Execute(string command, List<SelrifenEventParam> parameters)
        {
            if (parameters == null || parameters.Count == 0)
                return;

            var byCommandType = parameters
                .Where(p => p.Parameters.ContainsKey("ServerId"))
                .GroupBy(p => p.Parameters.TryGetValue("CommandType", out var type) && !string.IsNullOrEmpty(type) ? type : command);
            foreach (var group in byCommandType)
            {
                var serverIds = group.Select(p => int.Parse(p.Parameters["ServerId"])).Distinct().ToArray();
                ClientExecutorHolder.Holder.Client.RunMultipleServerUpdates(group.Key, serverIds, null, null, null);
            }
        }
    }
}

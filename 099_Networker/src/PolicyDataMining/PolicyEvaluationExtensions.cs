/*
 * Maps a string to an ActionTypes value, and returns UnknownBackup when no value matches but the
 * text contains "backup" in any letter case.
 */
using System;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;

namespace Networker.PolicyDataMining
{
    public static class PolicyEvaluationExtensions
    {

        public static ActionTypes GetActionTypeByStringValue(this String value)
        {
            ActionTypes at = value.GetEnumByStringValue(ActionTypes.Unknown, true);
            if (at == ActionTypes.Unknown && value.ToLowerInvariant().Contains("backup"))
                at = ActionTypes.UnknownBackup;
            return at;
        }
    }
}

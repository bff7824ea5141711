/*
 * Turns a log's numeric severity into its display string, or "Unknown" when the number matches no
 * Severity member.
 */
using System;
using RenveVel.Dto;
using Selrifen.ManagedAPI.Extensions;

namespace RenveVel.Common
{
    public static class JobEventLogsExtensions
    {
        public static string GetSeverityName(this JobEventLog log)
        {
            if (Enum.IsDefined(typeof(Constants.Severity), log.Severity))
                return ((Constants.Severity)log.Severity).GetStringValue();

            return "Unknown";
        }


    }
}

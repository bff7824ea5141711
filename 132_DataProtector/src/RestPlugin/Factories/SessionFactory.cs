/*
 * Maps status and session-type text or integer codes onto the SessionStatus and SessionTypeEnum
 * enums. Each method walks Enum.GetValues and returns the first member that matches, or null when
 * none does.
 */
using DataProtector.RestPlugin.Models;
using System;
using SessionStatus = DataProtector.RestPlugin.Models.BackupSession.SessionStatus;


namespace DataProtector.RestPlugin.Factories
{
    class SessionFactory
    {
        /// <summary>
        /// The match is case-insensitive because both the input and each member name are lowercased
        /// before CompareTo. Any casing of a member name therefore matches, while a null status
        /// throws on ToLower.
        /// </summary>
        public SessionStatus? FactorySessionStatus(string status)
        {
            var lower = status.ToLower();

            var values = Enum.GetValues(typeof(SessionStatus));
            foreach(var val in values)
            {
                var value = (Enum.GetName(typeof(SessionStatus), val)).ToLower();

                if( (value).CompareTo(lower) == 0)
                {
                    return (SessionStatus)val;
                }
            }

            return null;
        }

        /// <summary>
        /// Works like FactorySessionStatus: the type text is compared lowercased against each
        /// lowercased member name, and null is returned when nothing matches.
        /// </summary>
        public SessionTypeEnum? FactorySessionType(string sessionType)
        {
            var lower = sessionType.ToLower();

            var values = Enum.GetValues(typeof(SessionTypeEnum));
            foreach (var val in values)
            {
                var enumValue = (Enum.GetName(typeof(SessionTypeEnum), val)).ToLower();
                if (enumValue.CompareTo(lower) == 0)
                {
                    return (SessionTypeEnum)val;
                }
            }

            return null;
        }

        /// <summary>
        /// This compares the member's underlying int value, not its name. When several members
        /// share a value, the first one in GetValues order is returned.
        /// </summary>
        public SessionTypeEnum? FactorySessionTypeEnumFromTypeCode(int sessionType)
        {
            var values = Enum.GetValues(typeof(SessionTypeEnum));
            foreach (var val in values)
            {
                if ((int)val == sessionType)
                {
                    return (SessionTypeEnum)val;
                }
            }
            return null;
        }

        /// <summary>
        /// Same numeric lookup as FactorySessionTypeEnumFromTypeCode, applied to SessionStatus.
        /// </summary>
        public SessionStatus? FactorySessionStatusFromStatusCode(int status)
        {
            var values = Enum.GetValues(typeof(SessionStatus));
            foreach (var val in values)
            {
                if ((int)val == status)
                {
                    return (SessionStatus)val;
                }
            }
            return null;
        }
    }
}

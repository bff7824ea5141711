/*
 * Maps a string or an integer back to an Event_type2 member by scanning every declared value, and
 * returns null when nothing matches.
 */
using Selrifen.Rubrik.Api;
using System;
using System.Linq;

namespace Selrifen.Rubrik.Adapters
{
    class EventTypeAdapter
    {
        public static Event_type2? Convert(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;

            // Both sides are lowercased, so "backup" and "BACKUP" both yield Backup; the
            // EnumMember names are not consulted.
            var strClean = str.ToLower();
            var enums = Enum.GetValues(typeof(Event_type2)).Cast<Event_type2>();

            foreach (var enumerator in enums)
                if (enumerator.ToString().ToLower().CompareTo(strClean) == 0)
                    return enumerator;
            return null;
        }

        /// <summary>
        /// Unlike a direct cast, an integer with no declared member, such as 16, gives null instead
        /// of an undefined enum value.
        /// </summary>
        public static Event_type2? Convert(int number)
        {
            var enums = Enum.GetValues(typeof(Event_type2)).Cast<Event_type2>();

            foreach (var enumerator in enums)
                if ((int)enumerator == number)
                    return enumerator;
            return null;
        }
    }
}

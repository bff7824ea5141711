using System;
using System.Collections.Generic;
using System.Linq;

namespace AlvaNix.Common
{
    /// <summary>
    /// Container of enums that uses a list instead of flags to store values.
    /// Use this class when flags don't work (for instance there are more than 32 values).
    /// </summary>
    public class EnumSet<TEnum> where TEnum : struct
    {
        private List<TEnum> _items;

        public EnumSet()
        {
            // The capacity is sized to the number of enum members. Duplicates are kept, so the
            // list can grow past that.
            _items = new List<TEnum>(Enum.GetValues(typeof(TEnum)).Length);
        }

        public EnumSet(params TEnum[] values)
            : this()
        {
            Add(values);
        }

        public void Add(params TEnum[] values)
        {
            if (values.Length > 0)
            {
                _items.AddRange(values);
            }

            // The list is sorted after every Add, even an empty one. Contains still scans the
            // whole list and does not depend on this order.
            _items.Sort();
        }

        /// <summary>
        /// Searches if a value exists in the list.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Contains(TEnum value)
        {
            return _items.Contains(value);
        }

        /// <summary>
        /// Returns true if the set contains at least one of the values.
        /// </summary>
        public bool ContainsAny(params TEnum[] values)
        {
            // An empty argument list returns false.
            return values.Any(value => _items.Contains(value));
        }

        /// <summary>
        /// Returns true if the set contains all of the values.
        /// </summary>
        public bool ContainsAll(params TEnum[] values)
        {
            // An empty argument list returns true.
            return values.All(value => _items.Contains(value));
        }
    }
}

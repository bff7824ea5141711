/*
 * A field attribute that stores an ordered list of strings, copied from the constructor arguments
 * and exposed read-only.
 */
using System;
using System.Collections.Generic;

namespace AlvaNix.Common
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class StringValuesAttribute : Attribute
    {
        public IReadOnlyList<string> Values { get; protected set; }

        public StringValuesAttribute(params string[] values)
        {
            Values = new List<string>(values);
        }
    }
}

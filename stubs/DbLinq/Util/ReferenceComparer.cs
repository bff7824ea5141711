// Stand-in for the DbLinq library: compares entities by reference, as tracking does.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DbLinq.Util
{
    internal sealed class ReferenceComparer : IEqualityComparer<object>
    {
        public static readonly ReferenceComparer Instance = new ReferenceComparer();
        public new bool Equals(object x, object y) => ReferenceEquals(x, y);
        public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
    }
}

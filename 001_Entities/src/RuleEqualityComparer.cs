/*
 * Treats two rules as equal when ID and Name both match, and hashes those same two fields, so
 * equal rules hash alike.
 */
using System.Collections.Generic;

using static Common.Utils;

namespace Entities
{
    public class RuleEqualityComparer : IEqualityComparer<Rule>
    {
        public bool Equals(Rule x, Rule y)
        {
            return x.ID == y.ID && x.Name == y.Name;
        }

        public int GetHashCode(Rule x)
        {    
            // Unchecked arithmetic lets the product wrap instead of throwing. A rule with a null
            // Name makes this throw.
            return unchecked((1374496523 * -1521134295 + x.ID.GetHashCode()) * -1521134295 + x.Name.GetHashCode());
        }
    }
}

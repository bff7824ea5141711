/*
 * Builds a policy name from a specification name, using the StringUtils word helpers.
 */
using DataProtector.RestPlugin.Utils;

namespace DataProtector.RestPlugin.Adapters
{
    class PolicyAdapter
    {
        internal static string PolicyName(string specificationName)
        {
            // A null or empty name gives an empty string, and a name without a space is returned
            // as is.
            if (specificationName == null|| specificationName.Length == 0)
            {
                return string.Empty;
            }
            if (!specificationName.Contains(" "))
            {
                return specificationName;
            }
            return StringUtils.JumpFirstWord(specificationName) + "_" + StringUtils.FirstWord(specificationName);
        }
    }
}

/*
 * Derives an identifier from a specification name, keeping only its second word when the name has
 * several.
 */
namespace DataProtector.RestPlugin.Models
{
    using Utils;
    internal class SpecificationKey
    {
        public string SpecificationName { get; set; }

        public string Id()
        {
            if (SpecificationName?.Contains(" ") ?? false)
            {
                // RemoveEmptyEntries drops repeated spaces, so "a  b c" yields "b", but " x"
                // yields a single entry and falls through to the whole name.
                string[] specNames = SpecificationName.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                if ((specNames != null) && (specNames.Length > 1) && (specNames.Length > 0))
                {
                    return specNames[1];
                }
            }
            return StringUtils.FormatStringOrNull(SpecificationName);
        }
    }
}

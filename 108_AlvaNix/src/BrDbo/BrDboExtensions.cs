/*
 * Treats a null SQL package the same as one that reports empty.
 */
using AlvaNix.Common;

namespace AlvaNix.BrDbo
{
    public static class BrDboExtensions
    {
        public static bool IsNullOrEmpty(this TSQLPackage self)
        {
            return (self == null) || self.IsEmpty;
        }
    }
}

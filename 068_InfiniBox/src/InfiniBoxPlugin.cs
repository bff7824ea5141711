/*
 * Subclasses InfiniBasePlugin only to override its default product name with "InfiniBox".
 */
using InfiniGuard;

namespace InfiniBox
{
    public class InfiniBoxPlugin : InfiniBasePlugin
    {
        protected override string DefaultProductName
        {
            get { return "InfiniBox"; }
        }
    }
}

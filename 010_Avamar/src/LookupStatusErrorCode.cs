/*
 * Pairs an optional ErrorSet value with its text description.
 */
namespace Avamar
{
    using Selrifen.ManagedAPI;

    internal class LookupStatusErrorCode
    {
        public ErrorSet? Code { get; set; }
        public string Description { get; set; }
    }
}

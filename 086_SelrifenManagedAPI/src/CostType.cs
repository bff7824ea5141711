/*
 * Holds a single constant string, the cost type Backup.
 */
namespace Selrifen.ManagedAPI
{
    public static class CostType
    {
        public const string Backup = "Backup";
    }
}

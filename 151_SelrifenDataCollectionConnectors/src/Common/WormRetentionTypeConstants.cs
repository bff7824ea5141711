/*
 * WORM retention type codes as the API sends them; ParseHelper treats kNone as no lock.
 */
namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.Common
{
    public static class WormRetentionTypeConstants
    {
        public const string None = "kNone";
        public const string Compliance = "kCompliance";
        public const string Administrative = "kAdministrative";
    }
}

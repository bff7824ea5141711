/*
 * Yes/No display strings used for flag-style attribute values like encryption.
 */
namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.Common
{
    public static class TextConstants
    {
        public const string Yes = "Yes";
        public const string No = "No";
    }
}

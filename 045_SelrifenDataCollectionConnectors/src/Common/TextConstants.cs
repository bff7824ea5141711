/*
 * Fixed "Yes" and "No" text values shared across the connector.
 */
namespace Selrifen.DataCollection.Connectors.NetApp.Infra.Common
{
    public static class TextConstants
    {
        public const string Yes = "Yes";
        public const string No = "No";
    }
}

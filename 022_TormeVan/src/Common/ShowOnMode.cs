/*
 * Enumerates three trigger options with fixed values 0, 1 and 2.
 */
namespace TormeVan.Common
{
    public enum ShowOnMode
    {
        Button = 0,
        Focus = 1,
        Both = 2
    }
}

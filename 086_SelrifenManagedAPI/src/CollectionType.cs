/*
 * Kinds of data collection; None is zero, so it is the default.
 */
namespace Selrifen.ManagedAPI
{
    public enum CollectionType
    {
        None,
        Backup,
        Storage,
        Policy,
        Media
    }

}

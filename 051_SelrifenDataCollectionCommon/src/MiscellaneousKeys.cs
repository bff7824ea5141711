/*
 * Lower-case string keys for server version, platform and last successful storage update.
 */
namespace Selrifen.DataCollection.Common;

public class MiscellaneousKeys
{
    public const string ServerVersion = "serverversion";
    public const string ServerPlatform = "serverplatform";
    public const string LastSuccessfulStorageUpdate = "lastsuccessfulstorageupdate";
}

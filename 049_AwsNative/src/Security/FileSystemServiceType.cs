/*
 * Enumerates two file system service kinds for security code.
 */
namespace AwsNative.Security;

public enum FileSystemServiceType
{
    /// <summary>
    /// Implicitly 0, so an unset value of this enum reads as Efs.
    /// </summary>
    Efs,
    Fsx,
}

/*
 * Grants a Windows account allow rights on a directory, creating the directory first when it is
 * missing.
 */
using System.IO;
using System.Security.AccessControl;

namespace BLL
{
    public static class FileSystemPermissionManager
    {
        private const string NETWORK_SERVICE_IDENTITY = @"NT AUTHORITY\NetworkService";

        /// <summary>
        /// Adds read and delete rights for NetworkService, but no write or create rights.
        /// </summary>
        public static void GrantReadAndDeletePermissionsToNetworkService(string path)
        {
            SetAccessControl(path, NETWORK_SERVICE_IDENTITY, FileSystemRights.ReadData | 
                FileSystemRights.ReadExtendedAttributes | FileSystemRights.DeleteSubdirectoriesAndFiles | FileSystemRights.ReadAttributes 
                | FileSystemRights.Delete | FileSystemRights.ReadPermissions);
        }

        public static void SetAccessControl(string path, string identity, FileSystemRights fileSystemRights)
        {
            DirectoryInfo dInfo;
            if (Directory.Exists(path))
            {
                dInfo = new DirectoryInfo(path);
            }
            else
            {
                // CreateDirectory also creates any missing parent folders.
                dInfo = Directory.CreateDirectory(path);
            }
            DirectorySecurity dSecurity = dInfo.GetAccessControl();
            // The rule is added beside existing ones, and its inheritance flags extend it to
            // subfolders and files as well as the folder itself.
            dSecurity.AddAccessRule(new FileSystemAccessRule(identity, fileSystemRights,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
            dInfo.SetAccessControl(dSecurity);
        }
    }
}

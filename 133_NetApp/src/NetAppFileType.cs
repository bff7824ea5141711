/*
 * Names four file kinds as string constants: file, directory, blockdev and chardev.
 */
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using NetApp.Manage;

namespace NetApp
{
    class NetAppFileType
    {
        public const string FILE = "file";
        public const string DIRECTORY = "directory";
        public const string BLOCKDEV = "blockdev";
        public const string CHARDEV = "chardev";
    }
}

/*
 * Declares four text file names as static fields shared by every instance of this partial class.
 */
namespace StoreOnce
{
    partial class OccupancyDataCollector
    {
        public static string storageFileName = "storage.txt";
        public static string storeFileName = "store.txt";
        public static string libraryFileName = "library.txt";
        /// <summary>
        /// Unlike the other three, this name is private and only reachable from within the class.
        /// </summary>
        private static string storageFileNameForGen4 = "storageForGen4.txt";
    }
}

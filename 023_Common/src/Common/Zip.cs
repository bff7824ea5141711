using Ionic.Zip;

namespace Common
{
    /// <summary>
    /// Zip archive helpers.
    /// </summary>
    public static class Zip
    {
        /// <summary>
        /// Extracts every entry of the archive under the folder, keeping the archive's folders and
        /// replacing files already there.
        /// </summary>
        public static void UnzipFile(string zipFilePath, string destinationFolder)
        {
            using (ZipFile zip = ZipFile.Read(zipFilePath))
            {
                zip.ExtractAll(destinationFolder, ExtractExistingFileAction.OverwriteSilently);
            }
        }
    }
}

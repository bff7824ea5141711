using System.Collections.Generic;

namespace NetbackupREST
{
    public class FileListDetails
    {
        /// <summary>
        /// File lists of the jobs. This attribute is applicable only for GET 
        // /v3/jobs/{jobId}filelists.
        // Truncated file list entries end with this string: "<<NB_FILE_LIST_TRUNCATED>>".
        /// </summary>
        public List<string> FileList { get; set; }//    array[string] How it's normalized and treate is on Backup Processer

        /// <summary>
        /// Gives an empty list rather than null, so callers can enumerate the result without a null
        /// check.
        /// </summary>
        internal static FileListDetails Empty()
        {
            return new FileListDetails()
            {
                FileList = new List<string>()
            };
        }
    }

    public class FileListData
    {
        public FileListDetails Attributes { get; set; }

        /// <summary>
        /// Gives Attributes that already hold an empty file list, so a missing response can stand
        /// in for one that returned no files.
        /// </summary>
        internal static FileListData Empty()
        {
            return new FileListData()
            {
                Attributes = FileListDetails.Empty()
            };
        }
    }

    public class GetFileListsResponse
    {
        public FileListData Data { get; set; }
    }
}

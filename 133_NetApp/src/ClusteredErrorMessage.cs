/*
 * Holds the parts of an error message as strings: source and destination filer and path, volume,
 * operation and extra info.
 */
using Selrifen.ManagedAPI;
using Selrifen.Capture;

namespace NetApp
{
    class ClusteredErrorMessage
    {
        public string SrcFiler { get; set; }
        public string SrcPath { get; set; }
        public string DestFiler { get; set; }
        public string DestPath { get; set; }
        public string Volume { get; set; }
        public string Operation { get; set; }
        public string Info { get; set; }
        /// <summary>
        /// Starts every property as an empty string so readers never meet null.
        /// </summary>
        public ClusteredErrorMessage()
        {
            SrcFiler = "";
            SrcPath = "";
            DestFiler = "";
            DestPath = "";
            Volume = "";
            Operation = "";
            Info = "";
        }
    }

}

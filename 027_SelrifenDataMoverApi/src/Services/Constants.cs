/*
 * Shared string keys for upload metadata fields and for the download and upload folder names.
 */
namespace Selrifen.DataMover.Api.Services
{

    public static class MetadataFields
    {
        public const string FileName = "fileName";
        public const string DestinationFolder = "destinationFolder";

    }

    public static class FoldersNames
    {
        public const string DownloadFolder = "download";
        public const string UploadFolder = "upload";

    }

}

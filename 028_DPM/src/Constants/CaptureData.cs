/*
 * Nine string constants, each equal to its own identifier, so code can pass them as fixed keys or
 * labels without retyping the literal text.
 */
namespace DPM.Constants
{
    public static class CaptureData
    {
        public const string CompletedJobsCapture = "CompletedJobsCapture";
        public const string MediaInventoryCapture = "MediaInventoryCapture";
        public const string SelectDiskBackups = "SelectDiskBackups";
        public const string SelectTapeBackups = "SelectTapeBackups";
        public const string SelectDiskRecPoints = "SelectDiskRecPoints";
        public const string SelectOnlineRecPoints = "SelectOnlineRecPoints";
        public const string SelectTapeRecPoints = "SelectTapeRecPoints";
        public const string SelectDiskRestores = "SelectDiskRestores";
        public const string SelectTapeRestores = "SelectTapeRestores";
    }
}

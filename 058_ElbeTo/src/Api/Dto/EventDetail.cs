/*
 * Parses an event's free-text details into four numbers. CreateInstance strips double quotes,
 * turns ", " into ",", splits the text on commas, and looks up each required key through
 * GetKeyValue. TryParse then converts each value. If any key is missing or cannot be parsed, a
 * warning is logged and null is returned, so callers get either a complete EventDetail or none.
 */
using Selrifen.ManagedAPI;

namespace ElbeTo.Api.Dto
{
    public class EventDetail
    {
        public long TotalBackupSize { get; private set; }

        public int FilesBackedUp { get; private set; }

        public int FilesMissing { get; set; }

        public long TotalBytesTransferred { get; set; }

        private EventDetail(long totalBackupSize, int filesBackedUp, int filesMissing, long totalBytesTransferred)
        {
            TotalBackupSize = totalBackupSize;
            FilesBackedUp = filesBackedUp;
            FilesMissing = filesMissing;
            TotalBytesTransferred = totalBytesTransferred;
        }

        /// <summary>
        /// Returns the text after the first colon of the first entry whose name matches. Blank
        /// entries and entries with a blank name are skipped. However, a non-blank entry with no
        /// colon ends the search with null, even if the key appears later. Only detail[1] is
        /// returned, so "Start:10:30" yields "10".
        /// </summary>
        private static string GetKeyValue(string key, string[] details)
        {
            if (string.IsNullOrWhiteSpace(key))
                return null;

            if (details == null || details.Length < 1)
                return null;

            for (int i = 0; i < details.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(details[i]))
                    continue;

                var detail = details[i].Split(':');

                if (detail == null || detail.Length < 2)
                    return null;

                if (string.IsNullOrWhiteSpace(detail[0]))
                    continue;

                // Case-insensitive, so "files backed up" matches. The name is not trimmed, so a
                // leading space left by a double space after a comma prevents a match.
                if (string.Compare(key, detail[0], true) == 0)
                    return detail[1];
            }

            return null;
        }

        private static int? GetIntKeyValue(string key, string[] details)
        {
            int iOut;
            string strOut = GetKeyValue(key, details);

            // Default int.TryParse styles allow surrounding white space, so " 5" parses to 5.
            // Non-numeric or out-of-range text gives null.
            if (string.IsNullOrWhiteSpace(strOut) == false && int.TryParse(strOut, out iOut) == true)
                return iOut;

            return null;
        }

        private static long? GetLongKeyValue(string key, string[] details)
        {
            long lOut;
            string strOut = GetKeyValue(key, details);

            if (string.IsNullOrWhiteSpace(strOut) == false && long.TryParse(strOut, out lOut) == true)
                return lOut;

            return null;
        }

        public static EventDetail CreateInstance(string eventDetailString)
        {
            if (!string.IsNullOrWhiteSpace(eventDetailString))
            {
                // Example: "\"Files Backed up\": 5, \"Files Missed\": 0" becomes "Files Backed up:
                // 5,Files Missed: 0", which splits into two entries.
                eventDetailString = eventDetailString.Replace("\"", string.Empty).Replace(", ", ",");
                string[] details = eventDetailString.Split(',');

                if (details != null && details.Length > 0)
                {
                    long totalBackupSize;
                    var backUpSize = GetLongKeyValue("Total Backup Size", details);

                    if (backUpSize == null)
                    {
                        Logger.LogWarn("Invalid Total Backup Size:{0}", eventDetailString);
                        return null;
                    }

                    totalBackupSize = backUpSize.Value;

                    int filesBackup;
                    var filesBackupValue = GetIntKeyValue("Files Backed up", details);

                    if (filesBackupValue == null)
                    {
                        Logger.LogWarn("Invalid Files Backed up:{0}", eventDetailString);
                        return null;
                    }

                    filesBackup = filesBackupValue.Value;

                    int filesMissed;
                    var filesMissedValue = GetIntKeyValue("Files Missed", details);

                    if (filesMissedValue == null)
                    {
                        Logger.LogWarn("Invalid Files Missed:{0}", eventDetailString);
                        return null;
                    }

                    filesMissed = filesMissedValue.Value;

                    long totalBytesTransferred;
                    var totalBytesTransferredValue = GetLongKeyValue("Total Bytes Transferred", details);

                    if (totalBytesTransferredValue == null)
                    {
                        Logger.LogWarn("Invalid Total Bytes Transferred:{0}", eventDetailString);
                        return null;
                    }

                    totalBytesTransferred = totalBytesTransferredValue.Value;

                    return new EventDetail(totalBackupSize, filesBackup, filesMissed, totalBytesTransferred);
                }
            }

            return null;
        }
    }
}

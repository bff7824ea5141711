/*
 * Turns the text output of a media inventory script into a MediaInventoryRawData. Parse splits the
 * output into trimmed lines and cuts each on '|'. ParseRawLine then dispatches on the first field
 * to one handler per record kind and ignores unknown tags. Each handler requires a minimum field
 * count, silently drops shorter lines and reads fields by fixed position, converting numbers with
 * ParseLong or ParseInt and flags with IsTrue. Bad content never makes parsing fail; the debug
 * handlers fall back to the raw text when Base64 decoding fails, and the script's own error and
 * diagnostic lines are collected as strings.
 */
using System;
using System.Text;

namespace Veeam.PowerShell
{
    internal sealed class PowerShellMediaInventoryRawParser
    {
        /// <summary>
        /// Null or empty output gives a data object with only empty lists.
        /// </summary>
        internal MediaInventoryRawData Parse(string output)
        {
            var data = new MediaInventoryRawData();
            if (string.IsNullOrEmpty(output)) return data;

            // Splitting on both '\r' and '\n' while dropping empty entries handles CRLF and LF
            // endings alike, since the empty piece between '\r' and '\n' is removed.
            string[] lines = output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                // A line that is only whitespace is skipped here.
                if (line.Length == 0) continue;

                // Empty fields are kept, so "MTPOOL|p1||" gives four fields with an empty name and
                // type and still passes the length check. Fields are not trimmed, and a field
                // can't contain '|'.
                string[] p = line.Split('|');
                ParseRawLine(data, line, p);
            }

            return data;
        }

        private static void ParseRawLine(MediaInventoryRawData data, string line, string[] p)
        {
            // Tags are compared ordinally and case-sensitively, so "mver" matches nothing and the
            // line is dropped.
            if (string.Equals(p[0], "MVER", StringComparison.Ordinal)) ParseVersionRecord(data, p);
            else if (string.Equals(p[0], "MRDISK", StringComparison.Ordinal) || string.Equals(p[0], "MRSOBR", StringComparison.Ordinal) || string.Equals(p[0], "MROBJ", StringComparison.Ordinal) || string.Equals(p[0], "MRCLOUD", StringComparison.Ordinal)) ParseRepository(data, p);
            else if (string.Equals(p[0], "DBREPO", StringComparison.Ordinal)) ParseRepositoryDebug(data, p);
            else if (string.Equals(p[0], "MTLIB", StringComparison.Ordinal)) ParseTapeLibrary(data, p);
            else if (string.Equals(p[0], "MTPOOL", StringComparison.Ordinal)) ParseTapePool(data, p);
            else if (string.Equals(p[0], "MTMED", StringComparison.Ordinal)) ParseTapeMedium(data, p);
            else if (string.Equals(p[0], "MBKP", StringComparison.Ordinal)) ParseBackup(data, p);
            else if (string.Equals(p[0], "MRP", StringComparison.Ordinal)) ParseRestorePoint(data, p);
            else if (string.Equals(p[0], "MSOBREXT", StringComparison.Ordinal)) ParseSobrExtent(data, p);
            else if (string.Equals(p[0], "MSOBRBKP", StringComparison.Ordinal)) ParseObjectStorageBackup(data, p);
            else if (string.Equals(p[0], "MOSRP", StringComparison.Ordinal)) ParseObjectStorageRestorePoint(data, p);
            else if (string.Equals(p[0], "MSOBRDBG", StringComparison.Ordinal)) ParseObjectStorageDebug(data, p);
            else if (string.Equals(p[0], "MRPDBG", StringComparison.Ordinal) || string.Equals(p[0], "MBKPDBG", StringComparison.Ordinal)) ParseFootprintDebug(data, p);
            else if (string.Equals(p[0], "MIERR", StringComparison.Ordinal)) ParseErrorRecord(data, line, p);
            else if (string.Equals(p[0], "MIDIAG", StringComparison.Ordinal)) ParseDiagnosticRecord(data, line);
        }

        private static void ParseVersionRecord(MediaInventoryRawData data, string[] p)
        {
            if (p.Length > 1) data.ProductVersion = p[1];
        }

        private static void ParseErrorRecord(MediaInventoryRawData data, string line, string[] p)
        {
            // For example, "MIERR|Tape|not found" is stored as "Tape: not found".
            if (p.Length >= 3) data.Errors.Add(p[1] + ": " + p[2]);
            else data.Errors.Add(line);
        }

        private static void ParseDiagnosticRecord(MediaInventoryRawData data, string line)
        {
            data.Diagnostics.Add(line);
        }

        private static void ParseRepository(MediaInventoryRawData data, string[] p)
        {
            // Nineteen fields, indexes 0 to 18, are required, with SourceKind read from the last
            // of them. Fields 19 and 20 are optional.
            if (p.Length < 19) return;
            data.Repositories.Add(new MediaRepositoryRaw
            {
                SourceKind = p[18],
                Id = p[1], Name = p[2], TypeCode = ParseInt(p[3]), TypeName = p[4], Path = p[5], MediaServerName = p[6], HostName = p[7],
                TotalBytes = ParseLong(p[8]), FreeBytes = ParseLong(p[9]), UsedBytes = ParseLong(p[10]), Status = ParseLong(p[11]), Created = ParseLong(p[12]),
                DeviceType = p[13], Description = p[14], Membership = p[15], IsObjectStorage = IsTrue(p[16]), GatewayAuto = IsTrue(p[17]),
                GatewayHost = p.Length > 19 ? p[19] : string.Empty,
                LicensedDnsName = p.Length > 20 ? p[20] : string.Empty
            });
        }

        private static void ParseRepositoryDebug(MediaInventoryRawData data, string[] p)
        {
            if (p.Length < 3) return;
            try
            {
                // Convert.FromBase64String throws on text that isn't Base64, which sends control
                // to the catch that keeps the raw text. Valid Base64 that isn't valid UTF-8 does
                // not throw; Encoding.UTF8 replaces the bad bytes with replacement characters.
                byte[] jsonBytes = Convert.FromBase64String(p[2]);
                data.RepositoryDebugObjects.Add(new MediaRepositoryDebugRaw { Id = p[1], Json = Encoding.UTF8.GetString(jsonBytes) });
            }
            catch
            {
                data.RepositoryDebugObjects.Add(new MediaRepositoryDebugRaw { Id = p[1], Json = p[2] });
            }
        }

        private static void ParseTapeLibrary(MediaInventoryRawData data, string[] p)
        {
            if (p.Length < 7) return;
            data.TapeLibraries.Add(new MediaTapeLibraryRaw
            {
                Id = p[1], Name = p[2], TapeServerId = p[3], TapeServerName = p[4], Status = p[5], TypeName = p[6]
            });
        }

        private static void ParseTapePool(MediaInventoryRawData data, string[] p)
        {
            if (p.Length < 4) return;
            data.TapePools.Add(new MediaTapePoolRaw { Id = p[1], Name = p[2], TypeName = p[3] });
        }

        private static void ParseTapeMedium(MediaInventoryRawData data, string[] p)
        {
            // Sixteen fields, indexes 0 to 15, are required, and TypeName at index 16 is optional.
            if (p.Length < 16) return;
            data.TapeMedia.Add(new MediaTapeMediumRaw
            {
                Id = p[1], Name = p[2], PoolId = p[3], PoolName = p[4], LibraryId = p[5], LibraryName = p[6],
                TapeServerId = p[7], TapeServerName = p[8], Capacity = ParseLong(p[9]), Remaining = ParseLong(p[10]),
                MediaTime = ParseLong(p[11]), OriginalSlot = ParseLong(p[12]), Retired = IsTrue(p[13]),
                LocationType = ParseLong(p[14]), Status = ParseLong(p[15]), TypeName = p.Length > 16 ? p[16] : string.Empty
            });
        }

        private static void ParseBackup(MediaInventoryRawData data, string[] p)
        {
            if (p.Length < 8) return;
            data.Backups.Add(new MediaBackupRaw
            {
                Id = p[1], JobId = p[2], JobName = p[3], ClientName = p[4], RepositoryId = p[5], RepositoryName = p[6], MediaServerName = p[7]
            });
        }

        private static void ParseRestorePoint(MediaInventoryRawData data, string[] p)
        {
            // Twelve fields are required; RepositoryName is the last of them, at index 11.
            if (p.Length < 12) return;
            data.RestorePoints.Add(new MediaRestorePointRaw
            {
                BackupId = p[1], BackupJobId = p[2], ObjectId = p[3], ObjectName = p[4], FinalSize = ParseLong(p[5]),
                PreCompressedSize = ParseLong(p[6]), StoredSize = ParseLong(p[7]), DedupRatio = ParseLong(p[8]),
                CompressRatio = ParseLong(p[9]), RepositoryId = p[10], RepositoryName = p[11]
            });
        }

        private static void ParseSobrExtent(MediaInventoryRawData data, string[] p)
        {
            if (p.Length < 6) return;
            var row = new MediaSobrExtentRaw
            {
                SobrId = p[1], SobrName = p[2], ExtentKind = p[3], ExtentId = p[4], ExtentName = p[5]
            };
            // A row whose kind is "Archive" or "ARCHIVE" also goes to the archive list. Any other
            // kind, including an empty one, counts as capacity.
            if (string.Equals(row.ExtentKind, "archive", StringComparison.OrdinalIgnoreCase)) data.SobrArchiveExtents.Add(row);
            else data.SobrCapacityExtents.Add(row);
        }

        private static void ParseObjectStorageRestorePoint(MediaInventoryRawData data, string[] p)
        {
            // Ten fields are required, and the size at index 10 is optional.
            if (p.Length < 10) return;
            data.ObjectStorageRestorePoints.Add(new MediaObjectStorageRestorePointRaw
            {
                TierKind = p[1], SobrId = p[2], SobrName = p[3], ExtentId = p[4], ExtentName = p[5],
                BackupId = p[6], BackupName = p[7], ObjectId = p[8], ObjectName = p[9], SizeBytes = p.Length > 10 ? ParseLong(p[10]) : null
            });
        }

        private static void ParseObjectStorageDebug(MediaInventoryRawData data, string[] p)
        {
            if (p.Length < 5) return;
            string json;
            // Uses the same Base64-then-raw fallback as ParseRepositoryDebug, reading the encoded
            // text from index 4.
            try { json = Encoding.UTF8.GetString(Convert.FromBase64String(p[4])); }
            catch { json = p[4]; }
            data.ObjectStorageDebugObjects.Add(new MediaObjectStorageDebugRaw { Kind = p[1], TierKind = p[2], Id = p[3], Json = json });
        }

        private static void ParseObjectStorageBackup(MediaInventoryRawData data, string[] p)
        {
            if (p.Length < 8) return;
            data.ObjectStorageBackups.Add(new MediaObjectStorageBackupRaw
            {
                TierKind = p[1], SobrId = p[2], SobrName = p[3], BackupId = p[4], BackupName = p[5],
                RepositoryId = p[6], RepositoryName = p[7]
            });
        }

        private static void ParseFootprintDebug(MediaInventoryRawData data, string[] p)
        {
            if (p.Length < 4) return;
            string json;
            // Uses the same fallback, reading the encoded text from index 3.
            try { json = Encoding.UTF8.GetString(Convert.FromBase64String(p[3])); }
            catch { json = p[3]; }
            data.FootprintDebugObjects.Add(new MediaFootprintDebugRaw { Kind = p[1], Id = p[2], Json = json });
        }

        /// <summary>
        /// Returns 0 for null, blank, non-numeric or out-of-range text. The text is trimmed first,
        /// so " 7 " gives 7 and "x" gives 0.
        /// </summary>
        internal static int ParseInt(string s)
        {
            int v; return int.TryParse((s ?? string.Empty).Trim(), out v) ? v : 0;
        }
        /// <summary>
        /// Returns null rather than 0, so a missing value can be told apart from a real zero.
        /// "12.5", "abc" and values beyond the long range all give null, and " 42 " gives 42.
        /// </summary>
        internal static long? ParseLong(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return null;
            long v; return long.TryParse(s.Trim(), out v) ? (long?)v : null;
        }
        /// <summary>
        /// "1", "true" and "TRUE" give true. "yes", "0", null and " true" give false, because this
        /// check does not trim.
        /// </summary>
        private static bool IsTrue(string s) { return string.Equals(s, "1", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase); }
    }
}

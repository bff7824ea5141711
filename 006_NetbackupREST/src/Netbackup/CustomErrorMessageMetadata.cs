using System.Collections.Generic;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;

namespace Netbackup
{
    /// <summary>
    /// Try log lines that tell why a job ended partially successful (files skipped as busy, locked
    /// or denied): such a line is reported as the job's error, with its own code and error set, in
    /// place of the generic message of the status code.
    /// </summary>
    public class CustomErrorMessageMetadata
    {
        /// <summary>
        /// The Windows error the line quotes, e.g. 32 for "(WIN32 32: The process cannot access the file...)".
        /// </summary>
        public long ErrorCode { get; private set; }
        public ErrorSet ErrorSet { get; private set; }

        private static readonly List<KeyValuePair<Regex, ErrorSet>> Patterns = new List<KeyValuePair<Regex, ErrorSet>>
        {
            new KeyValuePair<Regex, ErrorSet>(new Regex(@"WRN - .*\(WIN32 (32): "), ErrorSet.BACKUP_FILE_BUSY_ERROR),
            new KeyValuePair<Regex, ErrorSet>(new Regex(@"WRN - .*\(WIN32 (33): "), ErrorSet.BACKUP_FILE_LOCKED_ERROR),
            new KeyValuePair<Regex, ErrorSet>(new Regex(@"WRN - .*\(WIN32 (5): "), ErrorSet.BACKUP_FILE_PERMISSION_ERROR),
            new KeyValuePair<Regex, ErrorSet>(new Regex(@"WRN - can't open file: .*\(errno = (13)"), ErrorSet.BACKUP_FILE_PERMISSION_ERROR),
        };

        public static bool TryGetCustomErrorMetadata(string message, out CustomErrorMessageMetadata metadata)
        {
            metadata = null;
            if (string.IsNullOrEmpty(message))
            {
                return false;
            }

            foreach (var pattern in Patterns)
            {
                Match match = pattern.Key.Match(message);
                if (match.Success)
                {
                    metadata = new CustomErrorMessageMetadata { ErrorCode = long.Parse(match.Groups[1].Value), ErrorSet = pattern.Value };
                    return true;
                }
            }

            return false;
        }
    }
}

/*
 * Static string helpers that tell Windows drive or UNC paths apart from other names, and that
 * normalize client, target and share names. LooksLikeWindowsOrUncPath is the shared path test
 * behind the trimming, leaf-extraction and first-match helpers. A host-name test built on
 * Uri.CheckHostName drives NormalizeClientOrTargetName and the trailing-host extraction.
 */
using System;
using System.IO;

namespace Veeam.PowerShell
{
    internal static class PowerShellNameNormalizer
    {
        /// <summary>
        /// Keeps the segment after the last backslash: "Site\Folder\vm01" becomes "vm01", while a
        /// name with no backslash is unchanged. Absolute paths such as "C:\data\vm01" or
        /// "\\srv\share" are returned whole.
        /// </summary>
        internal static string TrimHierarchicalPathPrefix(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }

            // Preserve absolute filesystem / UNC paths.
            if (LooksLikeWindowsOrUncPath(name))
            {
                return name;
            }

            int index = name.LastIndexOf('\\');
            if (index < 0)
            {
                return name;
            }

            return name.Substring(index + 1);
        }

        /// <summary>
        /// True for a leading double backslash, or for a letter followed by a colon and a slash:
        /// "C:\x" and "d:/y" match, while "C:" and "C:x" do not. char.IsLetter also accepts
        /// non-ASCII letters.
        /// </summary>
        internal static bool LooksLikeWindowsOrUncPath(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            if (value.StartsWith(@"\\", StringComparison.Ordinal))
            {
                return true;
            }

            return value.Length >= 3 &&
                   char.IsLetter(value[0]) &&
                   value[1] == ':' &&
                   (value[2] == '\\' || value[2] == '/');
        }

        /// <summary>
        /// Returns the last segment of an absolute path once trailing separators are removed, so
        /// "C:\repos\main\" gives "main". Non-paths, separator-only input such as "\\" and any
        /// exception from Path.GetFileName all give string.Empty.
        /// </summary>
        internal static string ExtractPathLeaf(string value)
        {
            if (!LooksLikeWindowsOrUncPath(value))
            {
                return string.Empty;
            }

            string trimmed = value.TrimEnd('\\', '/');
            if (string.IsNullOrWhiteSpace(trimmed))
            {
                return string.Empty;
            }

            try
            {
                return Path.GetFileName(trimmed) ?? string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the first argument that is neither blank nor a path, and FirstNonEmptyPathString
        /// below applies the opposite filter. Both return string.Empty when nothing qualifies, so
        /// callers can list candidates in priority order.
        /// </summary>
        internal static string FirstNonEmptyNonPathString(params string[] values)
        {
            foreach (string value in values)
            {
                if (!string.IsNullOrWhiteSpace(value) && !LooksLikeWindowsOrUncPath(value))
                {
                    return value;
                }
            }

            return string.Empty;
        }

        internal static string FirstNonEmptyPathString(params string[] values)
        {
            foreach (string value in values)
            {
                if (!string.IsNullOrWhiteSpace(value) && LooksLikeWindowsOrUncPath(value))
                {
                    return value;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Reduces a name to its trailing host when it ends in " - host", lowercases the result if
        /// it is a DNS, IPv4 or IPv6 host, and keeps a "_Copy" suffix. For example, "Job -
        /// HOST01.corp.local_Copy" becomes "host01.corp.local_Copy". The suffix is matched ignoring
        /// case but written back as "_Copy", and because a single word such as "VM01" is a valid
        /// DNS name, it becomes "vm01".
        /// </summary>
        internal static string NormalizeClientOrTargetName(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            bool hasCopySuffix = value.EndsWith("_Copy", StringComparison.OrdinalIgnoreCase);
            string core = hasCopySuffix
                ? value.Substring(0, value.Length - "_Copy".Length)
                : value;

            if (TryExtractTrailingHostName(core, out string trailingHost))
            {
                core = trailingHost;
            }

            if (LooksLikeHostName(core))
            {
                core = core.ToLowerInvariant();
            }

            return hasCopySuffix ? core + "_Copy" : core;
        }

        /// <summary>
        /// Returns the second segment of a UNC path, so "\\nas01\share\dir" gives "share". Input
        /// that is not UNC, or that has no second segment, gives string.Empty.
        /// </summary>
        internal static string ExtractNasShareTarget(string objectName)
        {
            if (string.IsNullOrWhiteSpace(objectName))
            {
                return string.Empty;
            }

            string trimmed = objectName.Trim();
            if (!trimmed.StartsWith(@"\\", StringComparison.Ordinal))
            {
                return string.Empty;
            }

            string[] segments = trimmed.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length < 2)
            {
                return string.Empty;
            }

            return segments[1];
        }

        /// <summary>
        /// Uses the last " - " separator and requires non-empty text after it that passes
        /// LooksLikeHostName. "Backup - srv01" yields "srv01", while "Backup - " and "a - b c"
        /// return false.
        /// </summary>
        internal static bool TryExtractTrailingHostName(string value, out string hostName)
        {
            hostName = string.Empty;
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            int separator = value.LastIndexOf(" - ", StringComparison.Ordinal);
            if (separator < 0 || separator + 3 >= value.Length)
            {
                return false;
            }

            string candidate = value.Substring(separator + 3).Trim();
            if (!LooksLikeHostName(candidate))
            {
                return false;
            }

            hostName = candidate;
            return true;
        }

        /// <summary>
        /// Basic and Unknown results from Uri.CheckHostName count as not a host, so text with
        /// spaces fails.
        /// </summary>
        internal static bool LooksLikeHostName(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            UriHostNameType hostType = Uri.CheckHostName(value);
            return hostType == UriHostNameType.Dns ||
                   hostType == UriHostNameType.IPv4 ||
                   hostType == UriHostNameType.IPv6;
        }
    }
}

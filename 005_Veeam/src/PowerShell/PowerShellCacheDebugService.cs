/*
 * Stores a line-based job cache and debug dump files under one optional cache directory. When no
 * directory is set, loads miss, saves do nothing and GetDebugDir returns null, which
 * WriteDebugFile treats as debug output switched off. SaveJobsCache keeps only the "J|" and "R|"
 * lines of an output text, and TryLoadJobsCache reads them back unless the file is older than the
 * allowed age. Failures while reading or writing files are logged or swallowed rather than thrown
 * to the caller.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Selrifen.ManagedAPI;

namespace Veeam.PowerShell
{
    internal sealed class PowerShellCacheDebugService
    {
        private readonly string _cacheDirectory;

        internal PowerShellCacheDebugService(string cacheDirectory)
        {
            _cacheDirectory = cacheDirectory;
        }

        internal bool TryLoadJobsCache(out string[] cachedLines, string jobsCacheFileName, TimeSpan jobsCacheMaxAge)
        {
            // Clearing the out value first means every early return hands back null; an empty file
            // yields an empty array and false.
            cachedLines = null;
            if (string.IsNullOrWhiteSpace(_cacheDirectory))
                return false;

            var jobsCachePath = Path.Combine(_cacheDirectory, jobsCacheFileName);
            try
            {
                if (!File.Exists(jobsCachePath))
                    return false;

                var info = new FileInfo(jobsCachePath);
                // With a one-hour maximum, a file last written 90 minutes ago is deleted and
                // reported as a miss.
                if (DateTime.UtcNow - info.LastWriteTimeUtc > jobsCacheMaxAge)
                {
                    Logger.LogDomInfo("Veeam PS: job cache is stale, deleting: " + jobsCachePath);
                    File.Delete(jobsCachePath);
                    return false;
                }

                cachedLines = File.ReadAllLines(jobsCachePath);
                return cachedLines.Length > 0;
            }
            catch (Exception e)
            {
                Logger.LogDomWarn("Veeam PS: failed to read job cache ({0}): {1}", jobsCachePath, e.Message);
                return false;
            }
        }

        internal void SaveJobsCache(string fullOutput, string jobsCacheFileName)
        {
            if (string.IsNullOrWhiteSpace(_cacheDirectory) || string.IsNullOrWhiteSpace(fullOutput))
                return;

            try
            {
                // Splitting on both '\r' and '\n' and dropping empty entries handles CRLF and LF
                // output alike; only lines starting with "J|" or "R|" are kept.
                var cacheLines = fullOutput
                    .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Where(l => l.StartsWith("J|") || l.StartsWith("R|"))
                    .ToArray();

                // When no line matches, any existing cache file is kept rather than replaced by an
                // empty one.
                if (cacheLines.Length == 0)
                    return;

                Directory.CreateDirectory(_cacheDirectory);
                var cachePath = Path.Combine(_cacheDirectory, jobsCacheFileName);
                File.WriteAllLines(cachePath, cacheLines);
                Logger.LogDomInfo("Veeam PS: saved job cache ({0} lines) to {1}", cacheLines.Length, cachePath);
            }
            catch (Exception e)
            {
                Logger.LogDomWarn("Veeam PS: failed to save job cache: {0}", e.Message);
            }
        }

        internal string GetDebugDir(string debugSubDir)
        {
            return string.IsNullOrWhiteSpace(_cacheDirectory) ? null : Path.Combine(_cacheDirectory, debugSubDir);
        }

        internal static void WriteDebugFile(string debugDir, string fileName, string content)
        {
            if (string.IsNullOrWhiteSpace(debugDir))
                return;

            try
            {
                Directory.CreateDirectory(debugDir);
                File.WriteAllText(Path.Combine(debugDir, fileName), content, new UTF8Encoding(false));
            }
            catch
            {
                // Silent failure — debug file writes must never crash the collector.
            }
        }

        internal static string SanitizeFileName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return "_";

            var invalid = Path.GetInvalidFileNameChars();
            var sb = new StringBuilder(name.Length);
            // Each invalid character becomes exactly one '_', so the length is kept; the invalid
            // set depends on the running platform.
            foreach (var c in name)
                sb.Append(Array.IndexOf(invalid, c) >= 0 ? '_' : c);

            return sb.Length > 0 ? sb.ToString() : "_";
        }

        internal static string TryDecodeBase64(string b64)
        {
            if (string.IsNullOrEmpty(b64))
                return string.Empty;

            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(b64));
            }
            catch
            {
                // Text that isn't valid Base64 comes back unchanged, so callers can't tell it
                // apart from decoded text.
                return b64;
            }
        }
    }
}

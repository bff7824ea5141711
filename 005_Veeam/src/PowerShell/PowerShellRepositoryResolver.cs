/*
 * Finds the repository for a backup session by trying three lookups in order. First comes the
 * job-to-repository map, keyed by the session name or by names derived from it. Next comes the
 * session's own repository id. Last, the second segment of a backslash-separated session name is
 * matched against repository names. Derived names drop a "\..." tail, a " - ..." tail or a " SQL
 * Server Transaction Log Backup" suffix. When every lookup fails, RepoInfo(string.Empty, -1,
 * false, null) is returned instead of null.
 */
using System;
using System.Collections.Generic;

namespace Veeam.PowerShell
{
    internal static class PowerShellRepositoryResolver
    {
        /// <summary>
        /// Map entries with an empty Name are skipped in the first step, so a blank entry for the
        /// job doesn't hide the id and path lookups.
        /// </summary>
        internal static RepoInfo ResolveSessionRepositoryInfo(
            SessionRecord session,
            Dictionary<string, RepoInfo> jobRepoMap,
            Dictionary<string, RepoInfo> repoById)
        {
            RepoInfo repoInfo;
            if (TryGetRepoInfoBySessionName(session.Name, jobRepoMap, out repoInfo))
                return repoInfo;

            RepoInfo sessionRepo;
            if (!string.IsNullOrEmpty(session.SessionRepoId) && repoById.TryGetValue(session.SessionRepoId, out sessionRepo))
                return sessionRepo;

            RepoInfo hierarchicalRepo;
            if (TryGetRepoInfoFromHierarchicalPath(session.Name, repoById, out hierarchicalRepo))
                return hierarchicalRepo;

            return new RepoInfo(string.Empty, -1, false, null);
        }

        /// <summary>
        /// Generic form of the same name lookup for other per-job maps. Unlike the repository
        /// lookup, any stored value counts, including default or empty ones. The exact name is
        /// tried before any derived name.
        /// </summary>
        internal static bool TryGetJobMapValueBySessionName<TValue>(
            Dictionary<string, TValue> jobMap,
            string sessionName,
            out TValue value)
        {
            if (!string.IsNullOrWhiteSpace(sessionName) && jobMap.TryGetValue(sessionName, out value))
                return true;

            foreach (var candidate in GetDerivedJobNames(sessionName))
            {
                if (jobMap.TryGetValue(candidate, out value))
                    return true;
            }

            value = default(TValue);
            return false;
        }

        private static bool TryGetRepoInfoFromHierarchicalPath(
            string sessionName,
            Dictionary<string, RepoInfo> repoById,
            out RepoInfo repoInfo)
        {
            repoInfo = new RepoInfo(string.Empty, -1, false, null);
            if (string.IsNullOrWhiteSpace(sessionName) || repoById == null)
                return false;

            // Example: "Job A\Repo 1\vm" splits into three parts, and "Repo 1" is compared with
            // each repository Name, ignoring case. The first match in dictionary enumeration order
            // wins.
            var parts = sessionName.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
                return false;

            var repoSegment = parts[1].Trim();
            if (repoSegment.Length <= 0)
                return false;

            foreach (var candidate in repoById.Values)
            {
                if (!string.IsNullOrEmpty(candidate.Name)
                    && string.Equals(candidate.Name, repoSegment, StringComparison.OrdinalIgnoreCase))
                {
                    repoInfo = candidate;
                    return true;
                }
            }

            return false;
        }

        private static bool TryGetRepoInfoBySessionName(
            string sessionName,
            Dictionary<string, RepoInfo> jobRepoMap,
            out RepoInfo repoInfo)
        {
            if (TryGetNonEmptyRepoInfo(jobRepoMap, sessionName, out repoInfo))
                return true;

            foreach (var candidate in GetDerivedJobNames(sessionName))
            {
                if (TryGetNonEmptyRepoInfo(jobRepoMap, candidate, out repoInfo))
                    return true;
            }

            repoInfo = new RepoInfo(string.Empty, -1, false, null);
            return false;
        }

        private static bool TryGetNonEmptyRepoInfo(Dictionary<string, RepoInfo> jobRepoMap, string jobName, out RepoInfo repoInfo)
        {
            RepoInfo candidate;
            if (!string.IsNullOrWhiteSpace(jobName)
                && jobRepoMap.TryGetValue(jobName, out candidate)
                && !string.IsNullOrEmpty(candidate.Name))
            {
                repoInfo = candidate;
                return true;
            }

            repoInfo = new RepoInfo(string.Empty, -1, false, null);
            return false;
        }

        /// <summary>
        /// Candidates are yielded lazily in a fixed order, and callers stop at the first hit.
        /// Example: "Nightly - Full\vm1" yields "Nightly - Full" (before the backslash), then
        /// "Nightly" (before " - ").
        /// </summary>
        private static IEnumerable<string> GetDerivedJobNames(string sessionName)
        {
            if (string.IsNullOrWhiteSpace(sessionName))
                yield break;

            int separatorIndex = sessionName.IndexOf('\\');
            if (separatorIndex > 0)
                yield return sessionName.Substring(0, separatorIndex).TrimEnd();

            int dashSeparatorIndex = sessionName.IndexOf(" - ", StringComparison.Ordinal);
            if (dashSeparatorIndex > 0)
                yield return sessionName.Substring(0, dashSeparatorIndex).TrimEnd();

            const string suffix = " SQL Server Transaction Log Backup";
            // E.g. "SQL01 SQL Server Transaction Log Backup" yields "SQL01"; the suffix match
            // ignores case.
            if (sessionName.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                yield return sessionName.Substring(0, sessionName.Length - suffix.Length).TrimEnd();
        }
    }
}

/*
 * Adds a product version string to the licensing-export criteria. The string is built from the
 * file version of a server assembly and, when one exists, the database build label. The public add
 * method leaves the dictionary unchanged when it is null, already has the key, or no version can
 * be built. BuildDisplayString catches and logs any failure, so the export goes on without the
 * row.
 */
using Common;
using Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace BLL
{
    /// <summary>
    /// Exposes Selrifen product version information for licensing export.
    /// </summary>
    public static class SelrifenApplicationVersionCriteria
    {
        /// <summary>
        /// Serves as both the dictionary key and the item's Name.
        /// </summary>
        public const string SelrifenProductVersionCriteriaName = "SelrifenProductVersion";

        /// <summary>
        /// Adds Selrifen product version information as a Licensing export criteria row when available.
        /// </summary>
        public static void AddSelrifenProductVersionToQueryCriteriaItem(Dictionary<string, QueryCriteriaItem> criteria)
        {
            if (criteria == null || criteria.ContainsKey(SelrifenProductVersionCriteriaName))
            {
                return;
            }

            string displayValue = BuildDisplayString();
            if (string.IsNullOrWhiteSpace(displayValue))
            {
                return;
            }

            criteria.Add(SelrifenProductVersionCriteriaName, new QueryCriteriaItem()
            {
                Name = SelrifenProductVersionCriteriaName,
                Values = new List<object>() { displayValue }
            });
        }

        private static string BuildDisplayString()
        {
            try
            {
                string assemblyPath = ResolveProductAssemblyPath();
                if (string.IsNullOrEmpty(assemblyPath) || !File.Exists(assemblyPath))
                {
                    return null;
                }

                // Reads the assembly's Win32 file version resource; an assembly with no such
                // resource gives no row.
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(assemblyPath);
                string fileVersion = versionInfo.FileVersion?.Trim();
                if (string.IsNullOrEmpty(fileVersion))
                {
                    return null;
                }

                string buildLabel = ConfigParamBLL.GetDatabaseBuildLabelString()?.Trim();
                if (string.IsNullOrEmpty(buildLabel))
                {
                    // With no build label, the raw file version is returned unchanged.
                    return fileVersion;
                }

                string versionBase = StripTrailingDotZero(fileVersion);
                return versionBase + "." + buildLabel;
            }
            catch (Exception ex)
            {
                Log.Error("Failed to resolve Selrifen product version for license export criteria.", ex);
                return null;
            }
        }

        /// <summary>
        /// Removes a single trailing .0 only: 5.0.0 becomes 5.0, and 5.2.10 is kept because it does
        /// not end with .0.
        /// </summary>
        private static string StripTrailingDotZero(string fileVersion)
        {
            if (string.IsNullOrEmpty(fileVersion))
            {
                return fileVersion;
            }

            if (fileVersion.EndsWith(".0", StringComparison.Ordinal))
            {
                return fileVersion.Substring(0, fileVersion.Length - 2);
            }

            return fileVersion;
        }

        /// <summary>
        /// Uses the named server assembly in the application base directory when it exists, and
        /// otherwise the assembly that contains this class.
        /// </summary>
        private static string ResolveProductAssemblyPath()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            if (!string.IsNullOrEmpty(baseDir))
            {
                string candidate = Path.Combine(baseDir, "AppServer.ServerLayer.dll");
                if (File.Exists(candidate))
                {
                    return candidate;
                }
            }

            // Location is empty for an assembly loaded from bytes, and BuildDisplayString then
            // returns no version.
            return typeof(SelrifenApplicationVersionCriteria).Assembly.Location;
        }
    }
}

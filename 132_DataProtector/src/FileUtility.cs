/*
 * Helpers for paths and whole text files: turning local paths into UNC form, reading and writing
 * files, making sure a file's directory exists, and pairing policy entries with same-named
 * schedule entries under a common prefix. Most methods report the problems they check through
 * Logger and an error count or a PathAccessStatus, so callers can add the counts up. The class
 * holds no state, so the methods can be called in any order.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;
using System.IO;
using System;

namespace DataProtector
{
  static class FileUtility
  {
    /// <summary>
    /// Turns a drive-letter path into an administrative-share UNC path by replacing every colon
    /// with a dollar sign. For example, server "srv" and "C:\data" give "\\srv\C$\data". A null or
    /// empty server falls back to localhost.
    /// </summary>
    public static string GetUNCPath(string server, string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        return path;
      }

      // A path that is already UNC is returned unchanged, so the server argument is ignored for
      // it.
      if (path.StartsWith(@"\\"))
      {
        return path;
      }
      else if (string.IsNullOrEmpty(server))
      {
        server = "localhost";
      }
      return string.Format(@"\\{0}\{1}", server, path.Replace(':', '$'));
    }
    /// <summary>
    /// numberOfErrors is 0 on success, or 1 with a null result when the file does not exist.
    /// </summary>
    public static string ReadFile(string filePath, out uint numberOfErrors)
    {
      numberOfErrors = 0;
      string content;

      if (File.Exists(filePath))
      {
        using (StreamReader strReader = File.OpenText(filePath))
        {
          content = strReader.ReadToEnd();
        }
      }
      else
      {
        Logger.LogError("Unexpected missing file:'{0}'", filePath);
        numberOfErrors++;
        return null;
      }

      return content;
    }
    /// <summary>
    /// Returns true when the file's parent directory already exists or was just created. A blank
    /// path or an exception while creating gives false with numberOfErrors set to 1.
    /// </summary>
    public static bool CreateDirectoryForFile(string filePath, out uint numberOfErrors)
    {
      numberOfErrors = 0;

      if (string.IsNullOrWhiteSpace(filePath))
      {
        Logger.LogError("Unexpected empty capture directory");
        numberOfErrors++;
      }
      else
      {
        string directory = Path.GetDirectoryName(filePath);
        if (Directory.Exists(directory))
        {
          return true;
        }

        try
        {
          Directory.CreateDirectory(directory);
        }
        catch (Exception ex)
        {
          Logger.LogDomError("Failed to create capture directory. Error:'{0}'", ex.Message);
          numberOfErrors++;
          return false;
        }
        return true;
      }

      return false;
    }
    /// <summary>
    /// An existing file is never overwritten: it is left as it is and reported as one error with
    /// false. Exceptions from File.CreateText or the write are not caught here and reach the
    /// caller.
    /// </summary>
    public static bool SaveToFile(string filePath, string content, out uint numberOfErrors)
    {
      numberOfErrors = 0;
      if (File.Exists(filePath))
      {
        Logger.LogDomError("File:'{0}' alreday exist while saving with content:'{1}'", filePath, content);
        numberOfErrors++;
        return false;
      }

      using (StreamWriter writer = File.CreateText(filePath))
      {
        writer.Write(content);
        writer.Flush();
      }

      return true;
    }
    /// <summary>
    /// Blanks out each leading Path.DirectorySeparatorChar and lets Trim drop the blanks, so \\a\b
    /// becomes a\b on Windows. The scan stops at the first other character, so " \a" keeps its
    /// separator and becomes "\a". Trim also strips any surrounding whitespace.
    /// </summary>
    public static string RemoveLeadingDirectorySeparator(string path)
    {
      if (!string.IsNullOrEmpty(path))
      {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(path);
        for (int offset = 0; offset < builder.Length; offset++)
        {
          if (builder[offset] != Path.DirectorySeparatorChar)
          {
            break;
          }
          else
          {
            builder[offset] = ' ';
          }
        }

        return builder.ToString().Trim();
      }
      return path;
    }
    /// <summary>
    /// Returns one PolicyFileSet for each entry of the policy directory that has an entry of the
    /// same name and kind in the schedule directory. The entries are files, or subdirectories when
    /// forDirectory is true. The stored paths are relative to the trimmed prefix: subdirectory
    /// "policies" with entry "P1" gives PolicyFilePath "policies\P1".
    /// </summary>
    public static PolicyFileSet[] GetPolicyFilesOrDirectories(string pathPrefix, string policySubDirectory, string scheduleSubDirectory, bool forDirectory, out PathAccessStatus pathAccessStatus)
    {
      pathAccessStatus = new PathAccessStatus();
      List<PolicyFileSet> fileSetList = new List<PolicyFileSet>();
      // A blank argument or a missing directory ends the call early with an empty array, Status
      // set to false and exactly one error counted.
      if (string.IsNullOrWhiteSpace(pathPrefix))
      {
        Logger.LogError("Unexpected empty path prefix");
        pathAccessStatus.Status = false;
        pathAccessStatus.NumberOfErrors++;
        return fileSetList.ToArray();
      }
      if (string.IsNullOrWhiteSpace(policySubDirectory))
      {
        Logger.LogError("Unexpected empty policy path");
        pathAccessStatus.Status = false;
        pathAccessStatus.NumberOfErrors++;
        return fileSetList.ToArray();
      }
      if (string.IsNullOrWhiteSpace(scheduleSubDirectory))
      {
        Logger.LogError("Unexpected empty schedule path");
        pathAccessStatus.Status = false;
        pathAccessStatus.NumberOfErrors++;
        return fileSetList.ToArray();
      }

      // Trimming runs only after the blank checks, so the combined and stored paths carry no
      // surrounding whitespace.
      pathPrefix = pathPrefix.Trim();
      policySubDirectory = policySubDirectory.Trim();
      scheduleSubDirectory = scheduleSubDirectory.Trim();

      string policyDirectory = Path.Combine(pathPrefix, policySubDirectory);
      string scheduleDirectory = Path.Combine(pathPrefix, scheduleSubDirectory);

      if (!Directory.Exists(policyDirectory))
      {
        Logger.LogError("Unexpected missing / no access to policy directory:'{0}'", policyDirectory);
        pathAccessStatus.Status = false;
        pathAccessStatus.NumberOfErrors++;
        return fileSetList.ToArray();
      }

      if (!Directory.Exists(scheduleDirectory))
      {
        Logger.LogError("Unexpected missing / no access to schedule directory:'{0}'", scheduleDirectory);
        pathAccessStatus.Status = false;
        pathAccessStatus.NumberOfErrors++;
        return fileSetList.ToArray();
      }

      string[] policyOrSubDirectories;
      if (forDirectory)
        policyOrSubDirectories = Directory.GetDirectories(policyDirectory);
      else
        policyOrSubDirectories = Directory.GetFiles(policyDirectory);

      if (policyOrSubDirectories != null)
      {
        foreach (string filePath in policyOrSubDirectories)
        {
          string fileName = Path.GetFileName(filePath);
          string scheduleFilePath = Path.Combine(scheduleDirectory, fileName);

          // A policy entry with no schedule partner is logged as an error but counted only as a
          // warning. It is skipped and leaves Status unchanged.
          bool match = false;
          if (forDirectory)
          {
            if (Directory.Exists(scheduleFilePath))
            {
              match = true;
            }
            else
            {
              Logger.LogError("Unexpected missing schedule directory:'{0}'", scheduleFilePath);
              pathAccessStatus.NumberOfWarnings++;
            }
          }
          else
          {
            if (File.Exists(scheduleFilePath))
            {
              match = true;
            }
            else
            {
              Logger.LogError("Unexpected missing schedule file:'{0}'", scheduleFilePath);
              pathAccessStatus.NumberOfWarnings++;
            }
          }

          if (match)
          {
            fileSetList.Add(new PolicyFileSet()
            {
              PathPrefix = pathPrefix,
              PolicyFilePath = Path.Combine(policySubDirectory, fileName),
              ScheduleFilePath = Path.Combine(scheduleSubDirectory, fileName)
            });
          }
        }
      }

      return fileSetList.ToArray();
    }
  }
}

/*
 * Writes debug text files that describe one media inventory run, but only when extended debug
 * logging is on. The files go into a "debug" subdirectory obtained from the cache debug helper.
 * Write receives the raw script output, the parsed raw data and the derived records, and hands
 * each part to its own Build method. Repositories become numbered key=value blocks, tape and
 * scale-out data become pipe-separated rows under count headers, and debug objects become numbered
 * headers followed by their JSON. Record lists are written through ToString under a "Records: n"
 * header. Write reads raw, data and their collections without null checks. Null values are
 * tolerated only for rawOutput and for individual JSON, record and line entries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selrifen.ManagedAPI;

namespace Veeam.PowerShell
{
	internal sealed class PowerShellMediaInventoryDebugService
	{
		private const string DebugSubDir = "debug";
		private readonly PowerShellCacheDebugService _debug;
		private readonly bool _extendedDebugLogging;

		internal PowerShellMediaInventoryDebugService(string cacheDirectory, bool extendedDebugLogging)
		{
			_debug = new PowerShellCacheDebugService(cacheDirectory);
			_extendedDebugLogging = extendedDebugLogging;
		}

		internal void Write(string rawOutput, MediaInventoryRawData raw, MediaInventoryData data)
		{
			if (!_extendedDebugLogging)
			{
				return;
			}

			// A blank directory from the helper means no files are written.
			string dir = _debug.GetDebugDir(DebugSubDir);
			if (string.IsNullOrWhiteSpace(dir))
			{
				return;
			}

			// Local time at minute resolution, so calls within the same minute produce the same
			// file names.
			string prefix = DateTime.Now.ToString("yyyy-MM-dd-HH-mm");
			PowerShellCacheDebugService.WriteDebugFile(dir, prefix + "-media-raw-output.txt", rawOutput ?? string.Empty);
			PowerShellCacheDebugService.WriteDebugFile(dir, prefix + "-media-repos.txt", BuildRepos(raw));
			PowerShellCacheDebugService.WriteDebugFile(dir, prefix + "-media-repo-objects.txt", BuildRepoObjects(raw));
			PowerShellCacheDebugService.WriteDebugFile(dir, prefix + "-media-sobr-object-storage.txt", BuildSobrObjectStorage(raw));
			PowerShellCacheDebugService.WriteDebugFile(dir, prefix + "-media-sobr-object-storage-objects.txt", BuildSobrObjectStorageObjects(raw));
			PowerShellCacheDebugService.WriteDebugFile(dir, prefix + "-media-footprint-objects.txt", BuildFootprintObjects(raw));
			PowerShellCacheDebugService.WriteDebugFile(dir, prefix + "-media-tape.txt", BuildTape(raw));
			PowerShellCacheDebugService.WriteDebugFile(dir, prefix + "-media-device-records.txt", BuildRecords(data.DeviceRecords));
			PowerShellCacheDebugService.WriteDebugFile(dir, prefix + "-media-pool-records.txt", BuildRecords(data.PoolRecords));
			PowerShellCacheDebugService.WriteDebugFile(dir, prefix + "-media-volume-records.txt", BuildRecords(data.VolumeRecords));
			PowerShellCacheDebugService.WriteDebugFile(dir, prefix + "-media-image-records.txt", BuildRecords(data.ImageRecords));
			PowerShellCacheDebugService.WriteDebugFile(dir, prefix + "-media-image-decisions.txt", BuildLines(data.ImageDecisionTrace));
		}

		/// <summary>
		/// Starts with the product version and repository count, adds one block per repository, and
		/// ends with the shared diagnostics and errors.
		/// </summary>
		private static string BuildRepos(MediaInventoryRawData raw)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("ProductVersion: " + raw.ProductVersion);
			sb.AppendLine("Repositories: " + raw.Repositories.Count);
			int index = 0;
			foreach (MediaRepositoryRaw repo in raw.Repositories)
			{
				sb.AppendLine();
				// The pre-increment numbers the blocks from 1.
				sb.AppendLine("[" + ++index + "] Id=" + repo.Id);
				sb.AppendLine("Name=" + repo.Name);
				sb.AppendLine("SourceKind=" + repo.SourceKind);
				sb.AppendLine("TypeCode=" + repo.TypeCode);
				sb.AppendLine("TypeName=" + repo.TypeName);
				sb.AppendLine("Path=" + repo.Path);
				sb.AppendLine("MediaServerName=" + repo.MediaServerName);
				sb.AppendLine("HostName=" + repo.HostName);
				// Null sizes are written as empty values, not as 0.
				sb.AppendLine("TotalBytes=" + ToText(repo.TotalBytes));
				sb.AppendLine("FreeBytes=" + ToText(repo.FreeBytes));
				sb.AppendLine("UsedBytes=" + ToText(repo.UsedBytes));
				sb.AppendLine("Status=" + ToText(repo.Status));
				sb.AppendLine("Created=" + ToText(repo.Created));
				sb.AppendLine("DeviceType=" + repo.DeviceType);
				sb.AppendLine("Description=" + repo.Description);
				sb.AppendLine("Membership=" + repo.Membership);
				sb.AppendLine("IsObjectStorage=" + repo.IsObjectStorage);
				sb.AppendLine("GatewayAuto=" + repo.GatewayAuto);
				sb.AppendLine("GatewayHost=" + repo.GatewayHost);
				sb.AppendLine("LicensedDnsName=" + repo.LicensedDnsName);
			}

			// Diagnostics and errors go into the repository, tape and scale-out files, but not
			// into the files of debug objects or records.
			AppendDiagnostics(sb, raw);
			return sb.ToString();
		}

		/// <summary>
		/// The JSON of each object is written as it was received, under a numbered Id header.
		/// </summary>
		private static string BuildRepoObjects(MediaInventoryRawData raw)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("RepositoryDebugObjects: " + raw.RepositoryDebugObjects.Count);
			int index = 0;
			foreach (MediaRepositoryDebugRaw raw_object in raw.RepositoryDebugObjects)
			{
				sb.AppendLine();
				sb.AppendLine("[" + ++index + "] Id=" + raw_object.Id);
				// A null JSON value leaves a blank line under its header.
				sb.AppendLine(raw_object.Json ?? string.Empty);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Three sections, for libraries, pools and media, each with a count header and then one
		/// pipe-separated row per item.
		/// </summary>
		private static string BuildTape(MediaInventoryRawData raw)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("TapeLibraries: " + raw.TapeLibraries.Count);
			foreach (MediaTapeLibraryRaw library in raw.TapeLibraries)
			{
				sb.AppendLine("Library|" + library.Id + "|" + library.Name + "|" + library.TapeServerId + "|" + library.TapeServerName + "|" + library.Status + "|" + library.TypeName);
			}

			sb.AppendLine();
			sb.AppendLine("TapePools: " + raw.TapePools.Count);
			foreach (MediaTapePoolRaw pool in raw.TapePools)
			{
				sb.AppendLine("Pool|" + pool.Id + "|" + pool.Name + "|" + pool.TypeName);
			}

			sb.AppendLine();
			sb.AppendLine("TapeMedia: " + raw.TapeMedia.Count);
			foreach (MediaTapeMediumRaw medium in raw.TapeMedia)
			{
				// Capacity and remaining space use ToText, so unknown values leave empty fields
				// between the pipes.
				sb.AppendLine("Medium|" + medium.Id + "|" + medium.Name + "|" + medium.PoolName + "|" + medium.LibraryName + "|" + medium.TapeServerId + "|" + ToText(medium.Capacity) + "|" + ToText(medium.Remaining));
			}

			AppendDiagnostics(sb, raw);
			return sb.ToString();
		}

		/// <summary>
		/// Capacity and archive extents use the same "Extent|" row layout, so only the section
		/// header tells them apart.
		/// </summary>
		private static string BuildSobrObjectStorage(MediaInventoryRawData raw)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("CapacityExtents: " + raw.SobrCapacityExtents.Count);
			foreach (MediaSobrExtentRaw extent in raw.SobrCapacityExtents)
			{
				sb.AppendLine("Extent|" + extent.SobrId + "|" + extent.SobrName + "|" + extent.ExtentKind + "|" + extent.ExtentId + "|" + extent.ExtentName);
			}

			sb.AppendLine();
			sb.AppendLine("ArchiveExtents: " + raw.SobrArchiveExtents.Count);
			foreach (MediaSobrExtentRaw extent in raw.SobrArchiveExtents)
			{
				sb.AppendLine("Extent|" + extent.SobrId + "|" + extent.SobrName + "|" + extent.ExtentKind + "|" + extent.ExtentId + "|" + extent.ExtentName);
			}

			sb.AppendLine();
			sb.AppendLine("ObjectStorageBackups: " + raw.ObjectStorageBackups.Count);
			foreach (MediaObjectStorageBackupRaw backup in raw.ObjectStorageBackups)
			{
				sb.AppendLine("Backup|" + backup.TierKind + "|" + backup.SobrId + "|" + backup.SobrName + "|" + backup.BackupId + "|" + backup.BackupName + "|" + backup.RepositoryId + "|" + backup.RepositoryName);
			}

			sb.AppendLine();
			sb.AppendLine("ObjectStorageRestorePoints: " + raw.ObjectStorageRestorePoints.Count);
			foreach (MediaObjectStorageRestorePointRaw restorePoint in raw.ObjectStorageRestorePoints)
			{
				// Restore point rows carry both extent and backup identity plus the size, which is
				// empty when unknown.
				sb.AppendLine("RP|" + restorePoint.TierKind + "|" + restorePoint.SobrId + "|" + restorePoint.SobrName + "|" + restorePoint.ExtentId + "|" + restorePoint.ExtentName + "|" + restorePoint.BackupId + "|" + restorePoint.BackupName + "|" + restorePoint.ObjectId + "|" + restorePoint.ObjectName + "|" + ToText(restorePoint.SizeBytes));
			}

			AppendDiagnostics(sb, raw);
			return sb.ToString();
		}

		private static string BuildSobrObjectStorageObjects(MediaInventoryRawData raw)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("ObjectStorageDebugObjects: " + raw.ObjectStorageDebugObjects.Count);
			int index = 0;
			foreach (MediaObjectStorageDebugRaw raw_object in raw.ObjectStorageDebugObjects)
			{
				sb.AppendLine();
				// Each header also shows Kind and TierKind, so objects of different tiers can be
				// told apart in the one file.
				sb.AppendLine("[" + ++index + "] Kind=" + raw_object.Kind + ", TierKind=" + raw_object.TierKind + ", Id=" + raw_object.Id);
				sb.AppendLine(raw_object.Json ?? string.Empty);
			}

			return sb.ToString();
		}

		private static string BuildFootprintObjects(MediaInventoryRawData raw)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("FootprintDebugObjects: " + raw.FootprintDebugObjects.Count);
			int index = 0;
			foreach (MediaFootprintDebugRaw raw_object in raw.FootprintDebugObjects)
			{
				sb.AppendLine();
				sb.AppendLine("[" + ++index + "] Kind=" + raw_object.Kind + ", Id=" + raw_object.Id);
				sb.AppendLine(raw_object.Json ?? string.Empty);
			}

			return sb.ToString();
		}

		/// <summary>
		/// The count is known only after enumerating, so the header is inserted at position 0
		/// afterwards. Three records give "Records: 3" followed by three lines, and an empty list
		/// gives only "Records: 0".
		/// </summary>
		private static string BuildRecords<T>(IEnumerable<T> records)
		{
			StringBuilder sb = new StringBuilder();
			int count = 0;
			foreach (T record in records)
			{
				++count;
				// A null record becomes a blank line, so the line count still matches the header.
				sb.AppendLine(record == null ? string.Empty : record.ToString());
			}

			sb.Insert(0, "Records: " + count + Environment.NewLine);
			return sb.ToString();
		}

		/// <summary>
		/// Same layout as BuildRecords, for plain strings, with null lines written as blank.
		/// </summary>
		private static string BuildLines(IEnumerable<string> lines)
		{
			StringBuilder sb = new StringBuilder();
			int count = 0;
			foreach (string line in lines)
			{
				++count;
				sb.AppendLine(line ?? string.Empty);
			}

			sb.Insert(0, "Records: " + count + Environment.NewLine);
			return sb.ToString();
		}

		/// <summary>
		/// Each list gets a count header, even when it is empty.
		/// </summary>
		private static void AppendDiagnostics(StringBuilder sb, MediaInventoryRawData raw)
		{
			sb.AppendLine();
			sb.AppendLine("Diagnostics: " + raw.Diagnostics.Count);
			foreach (string diagnostic in raw.Diagnostics)
			{
				sb.AppendLine(diagnostic);
			}

			sb.AppendLine();
			sb.AppendLine("Errors: " + raw.Errors.Count);
			foreach (string error in raw.Errors)
			{
				sb.AppendLine(error);
			}
		}

		/// <summary>
		/// Null becomes an empty string, and any value, including 0, is written as its number.
		/// </summary>
		private static string ToText(long? value)
		{
			return value == null ? string.Empty : value.Value.ToString();
		}
	}
}

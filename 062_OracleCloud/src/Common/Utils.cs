using System;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;
using Oci.Common.Auth;
using static OracleCloud.Common.Utils;

namespace OracleCloud.Common
{
	public static class Utils
	{
		public enum LogType
		{
			DomInfo,
			DomWarn,
			DomError,
			Info,
			Warn,
			Error
		}

		/// <summary>
		/// Saves information within Logs
		/// </summary>
		/// <param name="msg"></param>
		public static void LogInfo(string msg, params object[] values)
		{
			Log(LogType.Info, msg, values);
		}

		/// <summary>
		/// Saves warning in the Host Log File
		/// </summary>
		/// <param name="msg"></param>
		public static void LogWarn(string msg, params object[] values)
		{
			Log(LogType.Warn, msg, values);
		}

		/// <summary>
		/// Saves error in the Host Log File
		/// </summary>
		/// <param name="msg"></param>
		public static void LogError(string msg, params object[] values)
		{
			Log(LogType.Error, msg, values);
		}

		/// <summary>
		/// Saves DOM info in the Host Log File
		/// It will be display in console with dom picker
		/// </summary>
		/// <param name="msg"></param>
		public static void LogDomInfo(string msg, params object[] values)
		{
			Log(LogType.DomInfo, msg, values);
		}

		/// <summary>
		/// Saves DOM Warn in the Host Log File
		/// It will be display in console with dom picker
		/// </summary>
		/// <param name="msg"></param>
		public static void LogDomWarn(string msg, params object[] values)
		{
			Log(LogType.DomWarn, msg, values);
		}

		/// <summary>
		/// Saves DOM Error in the Host Log File
		/// It will be display in console with dom picker
		/// </summary>
		/// <param name="msg"></param>
		public static void LogDomError(string msg, params object[] values)
		{
			Log(LogType.DomError, msg, values);
		}

		/// <summary>
		/// Logs with different levels(Error, Info)
		/// </summary>
		/// <param name="logType"></param>
		/// <param name="message"></param>
		/// <param name="values"></param>
		public static void Log(LogType logType, string message, params object[] values)
		{
			if (IsTestEnvironment())
			{
				// In test runs only errors with arguments are formatted; other messages print raw,
				// placeholders included.
				if (logType == LogType.Error && values.Length > 0)
				{
					Console.WriteLine(string.Format(message, values));
					return;
				}

				Console.WriteLine(message);
				return;
			}

			// Outside tests every level goes to the host logger with the arguments unformatted.
			switch (logType)
			{
				case LogType.DomInfo:
					Selrifen.ManagedAPI.Logger.LogDomInfo(message, values);
					break;
				case LogType.DomWarn:
					Selrifen.ManagedAPI.Logger.LogDomWarn(message, values);
					break;
				case LogType.DomError:
					Selrifen.ManagedAPI.Logger.LogDomError(message, values);
					break;
				case LogType.Info:
					Selrifen.ManagedAPI.Logger.LogInfo(message, values);
					break;
				case LogType.Warn:
					Selrifen.ManagedAPI.Logger.LogWarn(message, values);
					break;
				case LogType.Error:
					Selrifen.ManagedAPI.Logger.LogError(message, values);
					break;
			}
		}

		public static bool IsTestEnvironment()
		{
			// Test mode is keyed off a process-wide environment variable, so it affects every
			// caller in the process.
			return Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT") == "Testing";
		}

		public static void SetTestEnvironment()
		{
			Environment.SetEnvironmentVariable("ASPNETCORE_ENVIRONMENT", "Testing");
		}

		public static void SetClientName(ref string clientName, ref string targetName, ref bool gotClientName)
		{
			// Splits a job name into client, optional target and optional backup_YYYYMMDD_HHMMSS
			// suffix. Lazy groups let the suffix and separators go to the optional groups; e.g.
			// "web_db_backup_20240101_120000" gives client "web" and target "web_db".
			var match = Regex.Match(clientName, @"^(.+?)(?:[ _]+(?!backup_\d{8}_\d{6}$)(.+?))?(?:[ _]+(backup_\d{8}_\d{6}))?$");

			if (match.Success)
			{
				// Without a second part the client part, without any suffix, becomes the target.
				targetName = !string.IsNullOrEmpty(match.Groups[2].Value) ? match.Groups[1].Value + "_" + match.Groups[2].Value : match.Groups[1].Value;
				clientName = !string.IsNullOrEmpty(match.Groups[1].Value) ? match.Groups[1].Value : clientName;
			}
			else
			{
				// The DOM warning is raised once per caller flag; later failures only go to the
				// plain log.
				if (gotClientName)
				{
					LogDomWarn("VolumeGroupBackup >> It was not possible to get the client for some jobs, check logs for details.");
					gotClientName = false;
				}

				LogWarn("VolumeGroupBackup >> It was not possible to get the client name for the job name: " + clientName);
			}
		}
	}
}

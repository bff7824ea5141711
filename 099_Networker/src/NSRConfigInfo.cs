/*
 * Maps one row of main.nsr_config_info, the server name, version text, OS type and comment, and
 * turns that version text into processing decisions. CreateVersionInfo passes the stored version
 * text together with the caller's RequestedVersionInfo to the nested VersionInfo. The VersionInfo
 * constructor first parses up to four numeric parts. It then fixes, in order, the process version,
 * the activity log source, whether mminfo is read and whether policy data is used.
 * CheckProcessVersionValid and ToString only report on the values already chosen, so both must be
 * called after construction.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI.Extensions;

namespace Networker
{
	[Table(Name="main.nsr_config_info")]
	public class NSRConfigInfo
	{
		private string _serverName;
		private string _version;
		private string _OsType;
		private string _comment;

        #region VersionInfo

        /// <summary>
        /// Reads _version at the time of the call, so a later change to Version does not affect a
        /// VersionInfo that has already been created.
        /// </summary>
        public VersionInfo CreateVersionInfo(RequestedVersionInfo requestedVersion)
        {
            return new VersionInfo(_version, requestedVersion);
        }

        public class VersionInfo
        {

            public Boolean IsValid { get; private set; }
            public Int32 Major { get; private set; }
            public Int32 Minor { get; private set; }
            public Int32 Maintenance { get; private set; }
            public Int32 Revision { get; private set; }

            public RequestedVersionInfo RequestedVersion { get; private set; }
            public RequestedVersionInfo.Versions ProcessVersion { get; private set; }
            public RequestedVersionInfo.ActivityLogSources ActivityLogSource { get; private set; }
            public Boolean ProcessMMInfo { get; private set; }
            public Boolean ProcessPolicyData { get; private set; }

            /// <summary>
            /// Sets every property to its "unknown" state. Fields that the public constructor
            /// leaves untouched, such as ProcessMMInfo for collection types without a case, keep
            /// these values.
            /// </summary>
            private VersionInfo()
            {
                IsValid = false;
                Major = 0;
                Minor = 0;
                Maintenance = 0;
                Revision = 0;
                RequestedVersion = null;
                ProcessVersion = RequestedVersionInfo.Versions.Default;
                ActivityLogSource = RequestedVersionInfo.ActivityLogSources.None;
                ProcessMMInfo = false;
                ProcessPolicyData = false;
            }

            /// <summary>
            /// The order of steps matters: ProcessVersion must be settled before the activity log
            /// default and the policy flag are derived from it. A null requestedVersion throws
            /// NullReferenceException at the first property read.
            /// </summary>
            public VersionInfo(String versionText, RequestedVersionInfo requestedVersion)
                : this()
            {
                RequestedVersion = requestedVersion;
                _parse(versionText);
                ProcessVersion = RequestedVersion.Version;

                // Determine process version based on version string
                if (ProcessVersion == RequestedVersionInfo.Versions.Default)
                {
                    switch (Major)
                    {
                        case 7:
                            ProcessVersion = RequestedVersionInfo.Versions.Version7;
                            break;
                        case 8:
                            ProcessVersion = RequestedVersionInfo.Versions.Version8;
                            break;
                        case 9:
                            ProcessVersion = RequestedVersionInfo.Versions.Version9;
                            break;
                        default:
                            ProcessVersion = RequestedVersionInfo.GetDefaultVersion();
                            break;
                    }
                }

                // Override the default data source
                ActivityLogSource = RequestedVersion.ActivityLogSource;
                // An explicit source from the request wins; None means "let the process version
                // pick one".
                if (ActivityLogSource == RequestedVersionInfo.ActivityLogSources.None)
                {
                    ActivityLogSource = RequestedVersionInfo.GetDefaultDataSource(ProcessVersion);
                }

                // Determine whether to read mminfo
                switch (RequestedVersion.NetworkerPlugin.CollectionType)
                {
                    // Other collection types have no case here, so ProcessMMInfo keeps its
                    // constructor value of false for them.
                    case PluginCollectionTypes.CollectBackupLog:
                    case PluginCollectionTypes.CollectMediaInventory:
                        {
                            switch (RequestedVersion.DataSources)
                            {
                                case NsrDataSource.Default:
                                    // In default mode use mminfo always
                                    ProcessMMInfo = true;
                                    break;
                                case NsrDataSource.BackupsOnly:
                                    // In backups-only mode don't use mminfo
                                    ProcessMMInfo = false;
                                    break;
                                case NsrDataSource.MMInfoOnly:
                                    // In mminfo-only mode don't use activity.log
                                    ActivityLogSource = RequestedVersionInfo.ActivityLogSources.None;
                                    ProcessMMInfo = true;
                                    break;
                                default:
                                    throw ConstantsExtension.UnknownException<NsrDataSource>(RequestedVersion.DataSources, "DataSource");
                            }
                            break;
                        }
                    case PluginCollectionTypes.CollectInProgressJobs:
                        {
                            // The check uses the chosen process version, not the detected Major,
                            // so a request for version 9 lets in-progress collection run against a
                            // server detected as older.
                            if (ProcessVersion.GetVersionAttribute().Major < 9)
                            {
                                throw new Exception("In progress jobs are only available since NetWorker 9, older versions are not supported.");
                            }
                            break;
                        }
                }

                // Policy data is only available for version 9 or higher
                ProcessPolicyData = ProcessVersion.GetVersionAttribute().Major >= 9;
            }

            public Boolean CheckProcessVersionValid(Boolean logMessages)
            {
                Boolean rc = false;
                // Compares the detected Major with the major number attached to the chosen process
                // version. Only a detected version with a process version of 0 returns false. If
                // both are 0, the first branch wins and the result is true.
                Int32 processVersion = ProcessVersion.GetVersionAttribute().Major;
                if (this.Major == 0)
                {
                    rc = true;
                    if (logMessages)
                    {
                        TimeLogger.LogDomWarn(String.Format("Cannot detect NetWorker version, but processing as version {0}.",
                            processVersion));
                    }
                }
                else if (processVersion == 0)
                {
                    rc = false;
                    if (logMessages)
                    {
                        TimeLogger.LogError(String.Format("Detect NetWorker version {0}, but cannot determine process version. Please select specific version.",
                            this.Major));
                    }
                }
                else if (this.Major != processVersion)
                {
                    rc = true;
                    if (logMessages)
                    {
                        TimeLogger.LogDomWarn(String.Format("Detect NetWorker version {0}, but processing as version {1}.",
                            this.Major, // detected version
                            processVersion));
                    }
                }
                else
                {
                    rc = true;
                }
                return rc;
            }

            public override string ToString()
            {
                String s = "(unknown)";

                if (IsValid)
                {
                    if (Major == ProcessVersion.GetVersionAttribute().Major)
                    {
                        s = String.Format("{0}.{1}.{2}.{3}",
                            this.Major,
                            this.Minor,
                            this.Maintenance,
                            this.Revision);
                    }
                    else
                    {
                        s = String.Format("{0}.{1}.{2}.{3}, assume {4}",
                            this.Major,
                            this.Minor,
                            this.Maintenance,
                            this.Revision,
                            EnumExtensions.GetStringValue(ProcessVersion));
                    }
                }
                else
                {
                    s = String.Format("(unknown version), assume {0}", EnumExtensions.GetStringValue(ProcessVersion));
                }

                if (ActivityLogSource == RequestedVersionInfo.ActivityLogSources.None)
                {
                    s += ", do not use activity log data (no errors reported)";
                }
                else
                {
                    s += String.Format(", can use {0}", EnumExtensions.GetDescription(ActivityLogSource));
                }

                s += String.Format(", {0} mminfo data", ProcessMMInfo ? "collect" : "do not collect");
                s += String.Format(", {0} policy data", ProcessPolicyData ? "can use" : "do not use");

                return s;
            }

            /// <summary>
            /// Skips leading non-digits, then requires major.minor, with optional maintenance and
            /// revision parts. Only the start of the text is matched and any trailing text is
            /// ignored. "NetWorker 9.1.0.3.Build.45" yields 9, 1, 0 and 3. A bare "9" has no dot
            /// and does not match.
            /// </summary>
            static Regex regexVersion = new Regex(@"^\D*(\d+)\.(\d+)(?:\.(\d+)(?:\.(\d+))?)?");

            void _parse(String versionText)
            {
                // Blank or null text leaves IsValid false and all numbers 0, which later steps
                // read as "version unknown".
                if (String.IsNullOrWhiteSpace(versionText))
                {
                    return;
                }

                var matchVersion = regexVersion.Match(versionText.TrimStart());
                if (matchVersion.Success)
                {
                    // Optional groups that did not take part in the match have an empty Value,
                    // which is passed to AsInt with 0 as its argument.
                    Major = matchVersion.Groups[1].Value.AsInt(0);
                    Minor = matchVersion.Groups[2].Value.AsInt(0);
                    Maintenance = matchVersion.Groups[3].Value.AsInt(0);
                    Revision = matchVersion.Groups[4].Value.AsInt(0);
                    IsValid = true;
                }
            }
        }
        #endregion VersionInfo

		public NSRConfigInfo()
		{
		}

		[Column(Storage = "_serverName", Name = "server_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
		[DebuggerNonUserCode]
		public string ServerName
		{
			get { return _serverName; }
			set
			{
				if (_serverName != value)
				{
					_serverName = value;
				}
			}
		}

		/// <summary>
		/// This text is what CreateVersionInfo parses.
		/// </summary>
		[Column(Storage = "_version", Name = "version", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Version
		{
			get { return _version; }
			set
			{
				if (_version != value)
				{
					_version = value;
				}
			}
		}

		[Column(Storage = "_OsType", Name = "os_type", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string OsType
		{
			get { return _OsType; }
			set
			{
				if (_OsType != value)
				{
					_OsType = value;
				}
			}
		}

		[Column(Storage = "_comment", Name = "comment", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Comment
		{
			get { return _comment; }
			set
			{
				if (_comment != value)
				{
					_comment = value;
				}
			}
		}
	}
}

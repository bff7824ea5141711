/*
 * Works out which NetWorker version and activity-log source a plugin setting asks for, using enums
 * decorated with custom attributes. The constructor stores the plugin, replaces a deprecated
 * DataSources value through ConvertIfDeprecatedEnum, and then runs _parse on the plugin's version
 * string. _parse matches that string exactly against the constants and sets Version and
 * ActivityLogSource together. The static helpers read VersionAttribute and
 * DefaultDataSourceAttribute from Versions members. TokensAttribute and
 * DeprecatedEnumConvertToAttribute mark enum fields for the lookups in ConstantsExtension.
 */
using System;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using System.ComponentModel;
using System.Data.Linq;
using Microsoft.Win32;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;

namespace Networker
{
    // ==============================================================

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class TokensAttribute : Attribute
    {                                               // constructors

        /// <summary>
        /// Names lists the accepted spellings for one token type; because several attributes are
        /// allowed on a field, TypeName tells GetTokensAttribute which one to use.
        /// </summary>
        public TokensAttribute(string typeName, params string[] names)
        {
            TypeName = typeName;
            Names = names;
        }


        public string TypeName { get; private set; }

        public string[] Names { get; private set; }
    }

    // ==========================================================================

    [AttributeUsage(AttributeTargets.Field)]
    public class DeprecatedEnumConvertToAttribute : Attribute
    {
        /// <summary>
        /// The replacement must be a boxed value of the same enum as the marked field, because
        /// ConvertIfDeprecatedEnum casts it back to that type.
        /// </summary>
        public DeprecatedEnumConvertToAttribute(object replacementValue)
        {
            ReplacementValue = replacementValue;
        }

        public object ReplacementValue { get; private set; }        
    }
    // ==========================================================================

    public class RequestedVersionInfo
    {
        /// <summary>
        /// Exact strings that _parse accepts; the matching is case-sensitive.
        /// </summary>
        public const string VersionDefaultJobQuery = "Default: Jobquery";
        public const string DeprecatedVersionAutoDetect = "Default: auto detect";
        public const string Version9_GSTDatabase = "9.x GST Database";
        public const string Version9_SavegroupLog = "9.x Savegroup Log";
        public const string Version8_SavegroupLog = "8.x Savegroup Log";
        public const string Version7_SavegroupLog = "7.x Savegroup Log";
        public const string Version9_JobQuery = "9.x Jobquery output";


        // public properties -------------------------------

        public NetworkerPlugin NetworkerPlugin { get; set; }

        public string RequestedVersion { get; private set; }

        public Versions Version { get; private set; }

        public ActivityLogSources ActivityLogSource { get; private set; }

        public NsrDataSource DataSources { get; private set; }


        // constructors ------------------------------------

        public RequestedVersionInfo(NetworkerPlugin networkerPlugin)
        {
            NetworkerPlugin = networkerPlugin;
            // The current value is passed as its own default, so it is kept unless its member
            // carries a replacement attribute.
            DataSources = NetworkerPlugin.DataSources.ConvertIfDeprecatedEnum(NetworkerPlugin.DataSources);

            // Called last, after NetworkerPlugin has been set, so Version and ActivityLogSource
            // are filled before the constructor returns.
            _parse(networkerPlugin.NetWorkerVersion);
        }

        /// <summary>
        /// Maps Default to the first declared member with the same major number. Default carries
        /// major 9, and Version7 and Version8 do not match, so the result is Version9JobQuery.
        /// </summary>
        public static Versions GetDefaultVersion()
        {
            Versions defaultVersion = Versions.Default;
            var defaultVersionValues = Versions.Default.GetVersionAttribute();

            foreach (Versions version in Enum.GetValues(typeof(Versions)))
            {
                if (version != Versions.Default)
                {
                    var versionValues = version.GetVersionAttribute();
                    if (defaultVersionValues.Major == versionValues.Major)
                    {
                        defaultVersion = version;
                        break;
                    }
                }
            }

            return defaultVersion;
        }

        public static ActivityLogSources GetDefaultDataSource(Versions version)
        {
            var mi = version.GetMemberInfo();
            var attr = mi == null ? null: mi.GetCustomAttribute<DefaultDataSourceAttribute>();
            
            // Members without the attribute, such as Default, give Unknown.
            return attr == null ? ActivityLogSources.Unknown : attr.DataSource;
        }

        #region Attributes

        [AttributeUsage(AttributeTargets.Field)]
        public class VersionAttribute : Attribute
        {
            /// <summary>
            /// Minor, maintenance and revision are -1 when they are not given.
            /// </summary>
            public VersionAttribute(int majorVersion, int minorVersion= -1, int maintenance= -1, int revision= -1)
            {
                Major = majorVersion;
                Minor = minorVersion;
                Maintenance = maintenance;
                Revision = revision;
            }

            public int Major { get; private set; }
            public int Minor { get; private set; }
            public int Maintenance { get; private set; }
            public int Revision { get; private set; }
        }

        [AttributeUsage(AttributeTargets.Field)]
        public class DefaultDataSourceAttribute : Attribute
        {
            public DefaultDataSourceAttribute(ActivityLogSources dataSource)
            {
                DataSource = dataSource;
            }

            public ActivityLogSources DataSource { get; private set; }
        }
        #endregion

        #region enums

        public enum ActivityLogSources
        {
            [Description("(unknown)")]
            Unknown,
            [Description("savegrp.log")]
            SavegroupLog,
            [Description("GST Database")]
            GSTDatabase,
            [Description("(no log data)")]
            None,
        }

        public enum Versions
        {
            /// <summary>
            /// Default has only a major number and no DefaultDataSource; GetDefaultVersion maps it
            /// to a concrete 9.x member.
            /// </summary>
            [VersionAttribute(9)]
            Default,

            [StringValue("7.x")]
            [DefaultDataSource(ActivityLogSources.SavegroupLog)]
            [VersionAttribute(7)]
            Version7,

            [StringValue("8.x")]
            [DefaultDataSource(ActivityLogSources.SavegroupLog)]
            [VersionAttribute(8)]
            Version8,

            [StringValue("9.x")]
            [DefaultDataSource(ActivityLogSources.None)]
            [VersionAttribute(9)]
            Version9JobQuery,

            [StringValue("9.x")]
            [DefaultDataSource(ActivityLogSources.GSTDatabase)]
            [VersionAttribute(9)]
            Version9
        }
        #endregion

        #region private methods

        private void _parse(string requestedVersion)
        {
            // A null or blank request is treated as the default job-query string, so it ends up as
            // Version9JobQuery with no log source.
            RequestedVersion = string.IsNullOrWhiteSpace(requestedVersion) ? VersionDefaultJobQuery : requestedVersion;
            switch (RequestedVersion)
            {
                case Version9_GSTDatabase:
                // The deprecated auto-detect setting is read as the 9.x GST database.
                case DeprecatedVersionAutoDetect:
                    Version = Versions.Version9;
                    ActivityLogSource = ActivityLogSources.GSTDatabase;
                    break;

                case Version9_SavegroupLog:
                    ActivityLogSource = ActivityLogSources.SavegroupLog;
                    Version = Versions.Version9;
                    break;

                case Version8_SavegroupLog:
                    ActivityLogSource = ActivityLogSources.SavegroupLog;
                    Version = Versions.Version8;
                    break;

                case Version7_SavegroupLog:
                    ActivityLogSource = ActivityLogSources.SavegroupLog;
                    Version = Versions.Version7;
                    break;

                case VersionDefaultJobQuery:
                case Version9_JobQuery:
                // Any unrecognised string takes the same path as the job-query defaults.
                default: // shouldn't get here
                    ActivityLogSource = ActivityLogSources.None;
                    Version = Versions.Version9JobQuery;
                    break;
            }
        }
        #endregion

    }
}

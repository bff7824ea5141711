/*
 * Registers report placeholders on a SQL package so that report SQL can refer to the current query
 * criteria. AddMagicParameters pairs each placeholder name with a function that reads the criteria
 * set, then hands each pair to the package through SetMacro. Names beginning with $ become text
 * substitutions, and the rest become parameters. List criteria that have no value fall back to
 * subqueries selecting every id from the matching table, so an IN list still matches all rows. The
 * older ExpandMagicTablesInSql entry point either returns help text naming the keywords or defers
 * to the macro expander.
 */
using System;
using System.Data;
using System.Linq;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using log4net;

namespace AlvaNix.BrDbo {
	public static partial class TBrFlexSql {
		/// <summary>
		/// Format template where {0} receives the SQL body, which then runs inside one transaction
		/// at read-uncommitted isolation, so its reads take no shared locks.
		/// </summary>
		public const string transaction =
@"set transaction isolation level read uncommitted
begin transaction
{0}
commit transaction";

		[Obsolete("Use 'AddMagicParameters' instead.")]
		public static string ExpandMagicTablesInSql(
			IBrQueryCriteriaSet qc, string strTableExtensions, string sql) {
			// Blank input returns comment lines listing the keywords instead of expanded SQL; each
			// line starts with --, so the text is still valid SQL if it is run.
			if (string.IsNullOrWhiteSpace(sql)) {
				return @"
--The following key words are available:
--$FromDate
--$FromDateLocal
--$FromDateMidnightUTC
--$ToDate
--$ToDateLocal
--$ToDateMidnightUTC
--$UtcOffset
--$BackupProducts
--$Clients
--$JobGroups
--$Levels
--$MediaLibraries
--$MediaPools
--$MediaServers
--$Owners
--$Servers
--$Zones
";
			}
			return ExpandMagicMacrosInSql(qc, sql);
		}

		private static string IfExists(string value, string defaultValue) {
			return string.IsNullOrWhiteSpace(value) ? defaultValue : value;
		}

		/// <summary>
		/// Wraps the value in single quotes and doubles any embedded quote, so it's becomes
		/// 'it''s'; a null value becomes ''.
		/// </summary>
		private static string QuoteSqlLiteral(string value) {
			return string.Format("'{0}'", (value ?? string.Empty).Replace("'", "''"));
		}

		/// <summary>
		/// Registers the placeholders on the query's own SQL package.
		/// </summary>
		public static void AddMagicParameters(this IBrQueryCriteriaSet qc, IBrQuery query) {
			AddMagicParameters(qc, query.SQLPackage);
		}

		public static void AddMagicParameters(this IBrQueryCriteriaSet qc, TSQLPackage sqlPackage) {
			// Joins the zone filters set for each zone type with commas, so types holding 3 and
			// 7,9 give 3,7,9. If no typed value is set, it uses the untyped Zones value, and with
			// neither it selects every zone id.
			Func<string> zonesFunc = () => {
				IBrZoneTypeData zoneTypeData = BrGlobalVariables.GetZoneTypeData();
				string zones = string.Empty;
				foreach (IBrZoneTypeItem zoneType in zoneTypeData.GetZoneTypes()) {
					int zoneTypeId = zoneType.GetId();
					if (qc.HasValue(TBrQueryCriteriaCode.Zones, zoneTypeId)) {
						zones = zones + (string.IsNullOrEmpty(zones) ? "" : ",") + qc.GetValue(TBrQueryCriteriaCode.Zones, zoneTypeId);
					}
				}
				if (string.IsNullOrEmpty(zones)) {
					string allZones = qc.GetValue(TBrQueryCriteriaCode.Zones);
					if (!string.IsNullOrEmpty(allZones)) {
						zones = allZones;
					}
				}
				return string.IsNullOrWhiteSpace(zones) ? "select zone_id from zone" : zones;
			};
			// Each value function captures qc and reads from it only when the package invokes the
			// function, not during this loop.
			foreach (TAppliedParameter appliedParameter in new TAppliedParameter[] {
				TAppliedParameter.Create("$FromDate", () => QuoteSqlLiteral(qc.GetValue(TBrQueryCriteriaCode.ReportFromDate))),
				TAppliedParameter.Create("$FromDateLocal", () => QuoteSqlLiteral(qc.GetValue(TBrQueryCriteriaCode.ReportFromDateLocal))),
				TAppliedParameter.Create("$FromDateMidnightUTC", () => QuoteSqlLiteral(qc.GetValue(TBrQueryCriteriaCode.ReportFromDateOnly))),
				TAppliedParameter.Create("$ToDate", () => QuoteSqlLiteral(qc.GetValue(TBrQueryCriteriaCode.ReportToDate))),
				TAppliedParameter.Create("$ToDateLocal", () => QuoteSqlLiteral(qc.GetValue(TBrQueryCriteriaCode.ReportToDateLocal))),
				TAppliedParameter.Create("$ToDateMidnightUTC", () => QuoteSqlLiteral(qc.GetValue(TBrQueryCriteriaCode.ReportToDateOnly))),
				TAppliedParameter.Create("@UtcOffset", () => qc.GetValue(TBrQueryCriteriaCode.UtcOffset)),
				TAppliedParameter.Create("$Clients", () => IfExists(qc.GetValue(TBrQueryCriteriaCode.Clients), "(select client_id from clients)")),
				TAppliedParameter.Create("$Servers", () => IfExists(qc.GetValue(TBrQueryCriteriaCode.Servers), "(select server_id from servers)")),
				TAppliedParameter.Create("$JobGroups", () => IfExists(qc.GetValue(TBrQueryCriteriaCode.JobGroups), "(select backupgroup_id from backupgroups)")),
				TAppliedParameter.Create("$Owners", () => IfExists(qc.GetValue(TBrQueryCriteriaCode.Owners), "(select owner_id from owners)")),
				TAppliedParameter.Create("$Levels", () => qc.HasValue(TBrQueryCriteriaCode.LevelNames) ? qc.GetValue(TBrQueryCriteriaCode.LevelNames).QuoteCommaText() : "(select distinct canonicallevelname from levels)"),
				TAppliedParameter.Create("$Zones", zonesFunc),
				TAppliedParameter.Create("$BackupProducts", () => IfExists(qc.GetValue(TBrQueryCriteriaCode.Products), "(select product_id from backupproducts)")),
				TAppliedParameter.Create("$MediaServers", () => IfExists(qc.GetValue(TBrQueryCriteriaCode.MediaServers), "(select mediaserver_id from mediaserver)")),
				TAppliedParameter.Create("$MediaLibraries", () => IfExists(qc.GetValue(TBrQueryCriteriaCode.Libraries), "(select distinct medialibrarypreferred_id from medialibrary)")),
				TAppliedParameter.Create("$MediaPools", () => IfExists(qc.GetValue(TBrQueryCriteriaCode.MediaPools), "(select mediapool_id from mediapool)")),
			}) {
				// $ indicates the value should be expanded in place
				// @ indicates the value should be treated as a parameter
				appliedParameter.SetMacro(sqlPackage);
			}
		}

		/// <summary>
		/// Pairs a placeholder name with a way of applying it. SetMacro chooses text or parameter
		/// registration from the first character of the name.
		/// </summary>
		private abstract class TAppliedParameter {
			public string Name { get; private set; }
			protected TAppliedParameter(string name) {
				Name = name;
			}

			/// <summary>
			/// Generic factory, so T is inferred from the lambda and functions of any value type
			/// can sit in one array of the base type.
			/// </summary>
			public static TValueParameterFunc<T> Create<T>(string name, Func<T> valueFunc) {
				return new TValueParameterFunc<T>(name, valueFunc);
			}

			public abstract void SetMacro(TSQLPackage sqlPackage);
		}
		private class TValueParameterFunc<TValue> : TAppliedParameter {
			public Func<TValue> ValueFunc { get; private set; }
			public TValueParameterFunc(string name, Func<TValue> valueFunc) : base(name) {
				ValueFunc = valueFunc;
			}

			/// <summary>
			/// Text macros get the value converted with ToString when the package evaluates it.
			/// Parameter macros keep the typed function, so the package receives the raw value.
			/// </summary>
			public override void SetMacro(TSQLPackage sqlPackage) {
				if (Name.StartsWith("$")) {
					sqlPackage.SetMacroText(name: Name, valueFunc: () => ValueFunc().ToString());
				} else {
					sqlPackage.SetMacroParameter(name: Name, valueFunc: ValueFunc);
				}
			}
		}
	}
}

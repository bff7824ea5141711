using AlvaNix.BrData;

namespace AlvaNix.BrDbo {
	public static partial class TBrFlexSql {
		/// <summary>
		/// The SQL with its $ macros replaced by the criteria's values (as AddMagicParameters
		/// sets them); @ macros become parameter names.
		/// </summary>
		private static string ExpandMagicMacrosInSql(IBrQueryCriteriaSet qc, string sql) {
			var sqlPackage = new TSQLPackage(sql);
			AddMagicParameters(qc, sqlPackage);
			return sqlPackage.GetAdjustedSQL();
		}
	}
}

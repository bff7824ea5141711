/*
 * Declares the contracts of the report data-access layer. It has an enum naming where options are
 * read from, and interfaces for custom and shared reports, stored query criteria, SQL execution,
 * flex export and report output. Nothing here carries behaviour; each interface only fixes the
 * signatures its implementers must keep. IBrSqlDbo hands out an IBrDbSessionFactory, whose
 * WaitQueryConnect returns an IBrQuery, and can also run SQL directly to get an IBrQuery. IBrDbo
 * is configured through its Set methods and read back through its Get methods.
 */
using System.Collections.Generic;
using AlvaNix.BrGlobals;
using AlvaNix.BrModels;
using AlvaNix.Common;
using AlvaNix.NsCommon;
using AlvaNix.NsData;
using AlvaNix.BrSystem;
using AlvaNix.BrConfiguration;
using AlvaNix.BrDbo;
using AlvaNix.BrData;
#pragma warning disable CS1591

namespace AlvaNix.BrData
{
	/// <summary>
	/// Database Options for use by BackupExecWEB
	/// </summary>
	public enum TBrOptionRepository
	{
		/// <summary>
		/// Members take implicit ordinals 0 to 4 in the order listed, so BR_BIGDB_REPOSITORY is
		/// zero and is the default value.
		/// </summary>
		BR_BIGDB_REPOSITORY,
		BR_COMMAND_LINE_REPOSITORY,
		BR_DATABASE_REPOSITORY,
		BR_HARDCODED_REPOSITORY,
		BR_REGISTRY_REPOSITORY
	} // TBrOptionRepository
}

namespace AlvaNix.BrDbo
{
	public interface IBrCustomReportDbo
	{
		void ChangeReportName (string newReportName, int nReportId);
		bool DoesReportNameExist (string newReportName, int nReportId);
		IBrCustomReportItem DuplicateReport (int nReportId);
		IBrCustomReportItem GetCustomReport (string reportName);
		IBrCustomReportItem GetCustomReport (int reportId);
		List<int> GetExportedReportIds ();
		IBrCustomReportItem GetCustomReport (IBcIdListData customReportIds);
		void SaveMultipleCustomReports (IBrCustomReportItem customReport, IBcIdListData customReportIds);
		void SaveSingleCustomReport (IBrCustomReportItem customReport);
	}

	public interface IBrDbSessionFactory
	{
		void UpdateConnectionSettings (IBrQueryCriteriaSet qc);
		/// <summary>
		/// The criteria set defaults to null, so callers may connect without passing one, whereas
		/// UpdateConnectionSettings always requires a set.
		/// </summary>
		IBrQuery WaitQueryConnect (IBrQueryCriteriaSet qc = null);
	}

	public interface IBrDbo : IBrModel
	{
		IBcError GetError ();
		IStringList GetOutput ();
		IBrReadableData GetResult ();
		TSQLPackage GetSQL ();
		IBrWritableData GetWritableData ();
		void SetCaptureOutput (bool capture);
		void SetControlLimits (bool isControlLimits);
		void SetQueryCriteria (IBrQueryCriteriaSet brQueryCriteria);
		void SetSQL (string strSQL);
		void SetWritableData (IBrWritableData brWritableData);
	}

	public interface IBrQueryCriteriaDbo
	{
		void DeleteQueryCriteria (int queryCriteriaSetId);
		IBrScalarQueryCriteriaData ReadQueryCriteria (int queryCriteriaSetId);
		IBcArrayData ReadQueryCriteriaGroup (TStringList queryCriteriaSetIdList);
		void WriteQueryCriteria (IBrScalarQueryCriteriaData queryCriteria);
	}

	public interface IBrSharedReportDbo
	{
		IBrCustomReportItem GetSharedReport (int nSharedReportId);
		IBrCustomReportItem GetSharedReport (IBrCustomReportItem originalCustomReport, int nSharedReportId);
		List<int> GetSharedReportIds (int nCustomReportId, int nMaxDays);
		string GetSharedReportViewerAddress (int sharedReportId);
	}

	public interface IBrSqlDbo
	{
		IBrDbSessionFactory DbSessionFactory ();
		IBrQuery GetLastSqlQuery ();
		IBrQuery WaitSqlQuery ();
		IBrQuery WaitSqlQuery (string sql);
		IBrQuery WaitSqlQuery (TSQLPackage sqlPackage);
	}

	public interface IFlexExport
	{
		void ExportToStrings (IBrFlexData flexData, IStringList strings, bool isFileExport);
	}

	public interface IReportOutputDbo : IUnknown
	{
		/// <summary>
		/// textIndex defaults to 1, so a caller that does not pass it saves at index 1.
		/// </summary>
		void SaveText (int sharedReportId, TExportType fileType, IStringList strings, int textIndex = 1);
		void SaveImage (int sharedReportId, TGifImage image);
	}
}

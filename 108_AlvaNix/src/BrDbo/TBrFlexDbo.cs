/*
 * Turns a SQL query into an in-memory flex table of typed columns and cells. SetQueryCriteria must
 * run first: it picks the user SQL or the subclass default, expands parameters into
 * mv_ExpandedSqlPackage (from a copied and adjusted criteria set when the report is floating), and
 * stores dates, null label, limits, time zone and auto-total flags in fields. DoUpdate then runs
 * that package read-only, builds one column per field with traits chosen from
 * uc_columnTraitsArray, and copies rows until end of data, a stop request, or a row or time limit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.Common;

namespace AlvaNix.BrDbo {

  public class TBrFlexDbo : TBrStandardSqlDbo {

    /// <summary>
    /// Fallback query used when no SQL is given or the SQL is blank; it yields one column holding
    /// the error message, so the report shows it instead of failing.
    /// </summary>
    private const string lc_noSQLSpecified = "SELECT \"Internal Error\"='No SQL query was specified.'";

    /// <summary>
    /// The int.MaxValue defaults mean no limit; SetQueryCriteria overwrites all three limits from
    /// global options.
    /// </summary>
    private int mv_nMaxRows = int.MaxValue;
    private int mv_nMaxTimeout = int.MaxValue;
    private int mv_nMaxExportRows = int.MaxValue;
    private DateTime mv_dtReportFromDate;
    private DateTime mv_dtReportToDate;
    private string mv_strNullLabel;
    private bool mv_bDoAutoTotal = true;
    private bool mv_bSuppressBlankLines = true;
    private IBcTimeZone mv_timeZone;

    /// <summary>
    /// Written by SetQueryCriteria and read by DoUpdate, which returns null while it is still unset
    /// or empty.
    /// </summary>
    protected TSQLPackage mv_ExpandedSqlPackage;

    /// <summary>
    /// each implemented standard report class must implement this - from within report specific SQL creator files such as TBrBillingFlexData.cs
    /// </summary>
    /// <param name="qc"></param>
    /// <returns></returns>
    protected virtual string CreateDefaultSqlString( IBrQueryCriteriaSet qc ) {
      return lc_noSQLSpecified;
    }

    protected virtual bool DoExpandTables() {
      return true;
    }

    /// <summary>
    /// The columns are built from the query's field definitions before any row is read, so each
    /// row's fields can be matched to the columns by index.
    /// </summary>
    protected override IBrWritableData DoUpdate() {
      TBrFlexData mv_flexData = null;

      if (mv_ExpandedSqlPackage.IsNullOrEmpty())
        return mv_flexData;

      // The stopwatch drives the timeout check in the row loop and is stopped in the finally
      // block, whichever way the method exits.
      Stopwatch sw = new Stopwatch();
      try {
        sw.Start();

        mv_ExpandedSqlPackage.UseTransaction = true;
        IBrQuery query = OpenQuery(mv_ExpandedSqlPackage, TBrOpenQueryMode.oqmReadOnly);

        // The boundary hour becomes part of the result's date range together with the report dates
        // stored by SetQueryCriteria.
        int outputDateBoundaryHours = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.DateBoundaryHour);

        mv_flexData = new TBrFlexData(new TBcDateRange(mv_dtReportFromDate, mv_dtReportToDate, outputDateBoundaryHours)) {
          WasAutoTotalRequested = mv_bDoAutoTotal
        };
          
        //add columns

        var columnTraitsRecords = new List<TFlexDboColumnTraits>(query.GetFieldCount());
        // Each field gets its own traits object, kept in columnTraitsRecords in field order, so
        // index i in the row loop finds both the traits and the column for field i.
        foreach (var fieldDefinition in query.GetFieldDefinitions()) {

          //setting up columns

          bool suppressAutoTotal = SuppressColumnAutoTotal(fieldDefinition.Name);
          var columnTraitsRecord = GetColumnTraitsRecord(fieldDefinition);
          // The listed local-time columns get UTC as their output zone, so formatting does not
          // shift them by the report's time zone.
          var outputDateTimeConversionTimeZone = IsFieldDisableOffsetForLocalDateTime(fieldDefinition)
                                                    ? BrGlobalVariables.TimeZones.Utc
                                                    : this.mv_timeZone;
          var columnTraits = new TFlexDboColumnTraits(mv_strNullLabel, suppressAutoTotal, columnTraitsRecord, outputDateTimeConversionTimeZone);
          columnTraitsRecords.Add((columnTraits));
          // The column label has the "//" decoration removed, but the auto-total check above used
          // the raw name.
          TFlexColumn column = new TFlexColumn(RemoveAnyFormatDecoration(fieldDefinition.Name), columnTraits);

          mv_flexData.AddColumn(column);
        }

        // Checks per row in this order: a stop request, then the general row limit, then the
        // export-row and time limits, which apply only when mv_bControlLimits is set.
        while (!query.EOF) {
          if (IsStopping()) {
            // A stop request discards the partial result, so the caller receives null instead of a
            // truncated table.
            mv_flexData = null;
            break;
          }

          // With FlexMaxRows at 1000, the loop breaks once 1000 rows are held, marks the data
          // truncated, and never reads row 1001.
          if (mv_flexData.CountRows() >= mv_nMaxRows) {
            mv_flexData.WasTruncated = true;
            break;
          }

          if (mv_bControlLimits) {
            if (mv_flexData.CountRows() >= mv_nMaxExportRows) {
              mv_flexData.WasTruncated = true;
              break;
            }

            // The timeout is measured in whole seconds against the option value and is checked
            // only between rows, so one slow fetch can overrun it.
            if ( sw.Elapsed.TotalSeconds > mv_nMaxTimeout ) {
              mv_flexData.WasTruncated = true;
              break;
            }

          }

          //query rows

          var fields = query.GetFields();

          // With suppression on, a row is kept only if at least one field is non-null; an all-null
          // row is skipped, but the cursor still advances below.
          if (!mv_bSuppressBlankLines || fields.Any(field => !field.IsNull)) {

            
            for (int i = 0; i < fields.Count; i++) {
              // using TFlexDboColumnTraits to limit memory consumption by resuing the TFlexCell traits instances allows formatting on demand
              var flexCell = columnTraitsRecords[i].ReadField( fields[ i ] );
              mv_flexData.GetColumn( i ).AddCell( flexCell );
            } //for
          }

          // Next must run for skipped rows too, or the loop would never reach EOF.
          query.Next();
        }

        return mv_flexData;
      }
      finally {
        sw.Stop();
      }

    }

    /// <summary>
    /// Keeps the label text before its last "//", so "Sales//N2" becomes "Sales"; the raw label is
    /// passed to BeforeLast as the value used when there is no "//".
    /// </summary>
    protected static string RemoveAnyFormatDecoration(String strRawColumnLabel) {
      return strRawColumnLabel.BeforeLast("//", strRawColumnLabel);
    }

    /// <summary>
    /// The records are searched in order and the first match wins; integer types up to int share
    /// one record, float, double and decimal are all read as double, and the last record, with null
    /// FieldTypes, catches every other type as text.
    /// </summary>
    private TColumnTraitsRecord[] uc_columnTraitsArray = {
      new TColumnTraitsRecord{
        FieldTypes = new []{typeof(byte),typeof(short),typeof(int)}
        ,IsNumeric = true
        ,ReadFieldFunc = ( field ) => { return new TFlexValueCell<int>( field.AsNullableInteger() ) ;}
        ,FormatFunc =  (cell, tz) => { return cell.ToString(); }
      }
      ,new TColumnTraitsRecord{
        FieldTypes = new []{typeof(long)}
        ,IsNumeric = true
        ,ReadFieldFunc = ( field ) => { return new TFlexValueCell<long>( field.AsNullableLargeInteger() ) ;}
        ,FormatFunc =  (cell, tz) => { return cell.ToString(); }
      }
      ,new TColumnTraitsRecord{
        FieldTypes = new []{typeof(float),typeof(double),typeof(decimal)}
        ,IsNumeric = true
        ,ReadFieldFunc = ( field ) => { return new TFlexValueCell<double>( field.AsNullableFloat() ) ;}
        ,FormatFunc =  (cell, tz) => { return cell.ToString(); }
      }
      ,new TColumnTraitsRecord{
        FieldTypes = new []{typeof(DateTime)}
        ,IsNumeric = false
        ,ReadFieldFunc = ( field ) => { return new TFlexValueCell<DateTime>( field.AsNullableDateTime() ) ;}
        ,FormatFunc =  ( cell, tz)=> {
          // Date cells hold UTC values and are converted to the column's zone only when formatted;
          // a null cell yields a null string rather than text.
          return cell.IsNull
                    ? (string)null
                    : tz.ConvertTimeFromUtc( cell.GetNullableValue<DateTime>().Value ).ToSelrifenString();
        }
      }
      ,new TColumnTraitsRecord{
        //default
        FieldTypes = null 
        ,IsNumeric = false
        ,ReadFieldFunc = ( field ) => { return new TFlexStringCell( field.AsString() ) ;}
        ,FormatFunc =  (cell, tz) => { return cell.ToString(); }
      }
    };

    /// <summary>
    /// Returns the first traits record whose field types match the type of the field, or the default record.
    /// </summary>
    /// <param name="fieldDefinition"></param>
    /// <returns></returns>
    protected virtual TColumnTraitsRecord GetColumnTraitsRecord( IBrFieldDefinition fieldDefinition ) {
      // Because the final record has null FieldTypes, the loop always finds a match with the array
      // as declared.
      TColumnTraitsRecord columnTraitsRecord = null;
      foreach ( var columnTraitRecord in uc_columnTraitsArray ) {
        if ( columnTraitRecord.FieldTypes == null
          || fieldDefinition.Type.IsAssignableToOneOf( columnTraitRecord.FieldTypes ) ) {
          columnTraitsRecord = columnTraitRecord;
          break;
        }
      }

      return columnTraitsRecord;
    }

    //HARD CODING: these column names already hold local dates, so no time zone offset is applied to them
    protected virtual bool IsFieldDisableOffsetForLocalDateTime( IBrFieldDefinition fieldDefinition ) {
      // The name is lower-cased first, so the comparison ignores case.
      return (fieldDefinition.Name.ToLower())
                .IsOneOf( "jobdatetimelocal"
                        , "groupdatetimelocal" )
        ;
    }

    /// <summary>
    /// When true, SetSQL receives the expanded package with parameters filled in instead of the raw
    /// SQL text.
    /// </summary>
    protected virtual bool SaveExpandedSql() {
      return false;
    }

    public override void SetQueryCriteria(IBrQueryCriteriaSet qc) {
      base.SetQueryCriteria(qc);

      // User SQL from the criteria takes precedence over the subclass default.
      string sql = qc.HasValue(TBrQueryCriteriaCode.ReportUserSQL)
                     ? qc.GetValue(TBrQueryCriteriaCode.ReportUserSQL)
                     : CreateDefaultSqlString(qc);

      if (string.IsNullOrWhiteSpace(sql))
        sql = lc_noSQLSpecified;

      IBrQueryCriteriaSet dynamicQc = qc;


      // Floating reports get a copy of the criteria so UpdateCriteria can rewrite dates without
      // changing the caller's set; the dates and parameters below come from this copy, the other
      // settings from the original qc.
      if (IsFloating() && qc is IBrScalarQueryCriteriaData scalarQc) {
        // copy the original QueryCriteria
        dynamicQc = new TBrScalarQueryCriteriaData();
        (dynamicQc as IBrScalarQueryCriteriaData).CopyCriteria( scalarQc );
        UpdateCriteria(dynamicQc as IBrScalarQueryCriteriaData );
      }

      mv_ExpandedSqlPackage = new TSQLPackage(sql);
      TBrFlexSql.AddMagicParameters(dynamicQc, mv_ExpandedSqlPackage);

      if ( SaveExpandedSql() ) {
        SetSQL( mv_ExpandedSqlPackage );
      } else {
        SetSQL( sql );
      }

      // Both report dates are required, since .Value is taken without a check.
      this.mv_dtReportFromDate = dynamicQc.GetValue( TBrQueryCriteriaCode.ReportFromDate ).ToDateTime().Value;
      this.mv_dtReportToDate = dynamicQc.GetValue( TBrQueryCriteriaCode.ReportToDate ).ToDateTime().Value;
      this.mv_strNullLabel = qc.HasValue( TBrQueryCriteriaCode.FlexNullLabel )
                               ? qc.GetValue( TBrQueryCriteriaCode.FlexNullLabel )
                               : "NULL";
      this.mv_bSuppressBlankLines = qc.GetValue( TBrQueryCriteriaCode.FlexSuppressBlankLines ).ToBoolean(true);

      this.mv_nMaxRows = BrGlobalVariables.GetOptionValue<int>( TBrOptionCode.FlexMaxRows );
      this.mv_nMaxExportRows = BrGlobalVariables.GetOptionValue<int>( TBrOptionCode.ReportMaxNumberOfAltaVexExportedRows );
      this.mv_nMaxTimeout = BrGlobalVariables.GetOptionValue<int>( TBrOptionCode.ReportTimeoutForAltaVexRequests );

      // The backup server zone is the fallback when the criteria give no usable time zone.
      this.mv_timeZone = qc.GetValue( TBrQueryCriteriaCode.TimeZone ).ToTimeZone( BrGlobalVariables.TimeZones.BackupServer );

      // Auto-total is on when the option is absent; when present, it is parsed with true as the
      // fallback.
      this.mv_bDoAutoTotal = !qc.HasValue( TBrQueryCriteriaCode.FlexAutoTotal ) || qc.GetValue( TBrQueryCriteriaCode.FlexAutoTotal ).ToBoolean(true);
    }

    /// <summary>
    /// A label such as "Margin %" turns auto-total off for that column.
    /// </summary>
    protected bool SuppressColumnAutoTotal( String strRawColumnLabel ) {
      return strRawColumnLabel.Contains( "%" );
    }

    /// <summary>
    /// Hook called only on the copied criteria of floating reports; the base does nothing.
    /// </summary>
    protected virtual void UpdateCriteria(IBrScalarQueryCriteriaData qc) {
      // do nothing as this is a basic class
    }


  }
}

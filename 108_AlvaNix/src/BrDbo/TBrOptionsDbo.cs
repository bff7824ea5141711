/*
 * Loads the option set from the SQL database into an IBrOptionsData object and hands it back as
 * the result of WaitUpdate. WaitUpdate decides whether a query is needed and gets one either from
 * explicit connection criteria or from WaitSqlQuery. When no writable option data exists yet, it
 * fills a new set by running the static readers in a fixed order over that single query. Criteria
 * given to SetQueryCriteria steer these branches and take effect only if set before WaitUpdate
 * runs. The other methods read single zparams values on their own queries, run the recategorize
 * procedure, or upsert dirty registry-repository options into zbigparams.
 */
using System;
using System.Linq;
using System.Web;

using AlvaNix.Common;
using AlvaNix.BrGlobals;
using AlvaNix.BrData;

namespace AlvaNix.BrDbo
{
    /// <summary>
    /// Keeps the query criteria between SetQueryCriteria and WaitUpdate. The static readers take
    /// the option set and an already open query from their caller and never open a connection
    /// themselves.
    /// </summary>
    public class TBrOptionsDbo : TBrSqlDbo
    {
        /// <summary>
        /// Criteria from the last SetQueryCriteria call. When this is null, WaitUpdate uses the
        /// default query from WaitSqlQuery and the full reader sequence.
        /// </summary>
        private IBrQueryCriteriaSet mv_qc;
        public override void SetQueryCriteria( IBrQueryCriteriaSet brQueryCriteria )
        {
            mv_qc = brQueryCriteria;
        }

        //------------------------------------------------------------------------------

        private bool isVerbose
        {
            get
            {
                // Fixed at false, so WaitUpdate sends only the general Reading and Writing
                // messages and skips the per-table progress messages.
                return false;
            }
        }  //  isVerbose 

        //------------------------------------------------------------------------------

        public override bool WaitUpdate()
        {
            // Returns true only when an option set reached SetResult. Every exception is turned
            // into a TBrError through SetError and yields false.
            bool isSuccess = false;
            IBrOptionsData optionsData;
            IBrQuery sqlQuery;

            bool wasUpdateConnect;
            bool loadStartedFromZero;

            bool readOnlySetupOptions;

            bool isVerboseMessage = isVerbose;

            // wasUpdateConnect stays true only when writable option data already existed. It
            // selects the "No options were changed." message near the end.
            wasUpdateConnect = true;
            // Cleared by the RereadStartupOptions criterion; it decides whether loading copies the
            // global startup options or builds fresh defaults.
            loadStartedFromZero = true;

            readOnlySetupOptions = false;

            sqlQuery = null;
            bool useTableFlag = false;
            try
            {
                // See if the options must be refreshed or updated:
                optionsData = GetWritableData() as IBrOptionsData;
                // With existing data and the OnlyRegistryOptions criterion, no query is opened at
                // all, whatever is dirty.
                if ( optionsData != null && mv_qc != null && mv_qc.HasValue( TBrQueryCriteriaCode.OnlyRegistryOptions ) )
                {
                    useTableFlag = true;
                }
                // A query is opened when there is no data yet or when some option outside the
                // registry repository is dirty. Because useTableFlag needs non-null data, a first
                // load always enters here. Example: data whose only dirty option lives in the
                // registry repository opens no connection and goes straight to the dirty check
                // below.
                if ( !useTableFlag && ( optionsData == null ||
                    optionsData.Any( opt => opt.GetOptionRepository() != TBrOptionRepository.BR_REGISTRY_REPOSITORY && opt.IsDirty() ) ) )
                {
                    if ( mv_qc != null )
                    {
                        // Connecting only to display the options screen doesn't require setting option values.
                        if ( mv_qc.HasValue( TBrQueryCriteriaCode.RereadStartupOptions ) )
                        {
                            loadStartedFromZero = false;
                        }
                        if ( mv_qc.HasValue( TBrQueryCriteriaCode.ReadOnlySetupOptions ) )
                        {
                            readOnlySetupOptions = true;
                        }
                        // A dedicated session built from the criteria is opened only when all five
                        // connection values are present. If even one is missing, the object's own
                        // query from WaitSqlQuery is used.
                        if ( mv_qc.HasValue( TBrQueryCriteriaCode.DatabaseName ) &&
                            mv_qc.HasValue( TBrQueryCriteriaCode.DbInstance ) &&
                            mv_qc.HasValue( TBrQueryCriteriaCode.DbServerName ) &&
                            mv_qc.HasValue( TBrQueryCriteriaCode.DbUserName ) &&
                            mv_qc.HasValue( TBrQueryCriteriaCode.DbUserPassword ) )
                        {
                            sqlQuery = ( (IBrDbSessionFactory)new TBrSqlSession( this ) ).WaitQueryConnect( mv_qc );
                        }
                        else
                        {
                            sqlQuery = WaitSqlQuery();
                        }
                    }
                    else
                    {
                        sqlQuery = WaitSqlQuery();
                    }
                }

                // This is the load path, taken only when GetWritableData gave no option set. The
                // flags set above choose the starting defaults and which readers run.
                if ( optionsData == null )
                {
                    // Cleared here so a fresh load sends neither the "No options were changed."
                    // message nor, unless something stays dirty, the Writing message.
                    wasUpdateConnect = false;
                    // Options can be loaded from the SQL database or from a virtual one, so a general message
                    // prefix is used here:
                    SynchronizeProgress( "Reading " + "" + "Options..." );

                    bool optionsRead = false;
                    try
                    {
                        // Generate the options that will be transferred and stored:
                        if ( loadStartedFromZero )
                        {
                            optionsData = BrGlobalVariables.GetStartupOptions().Copy();
                        }
                        else
                        {
                            // Options that are already set and options that are set from the database
                            // don't need to be reinitialized here:
                            optionsData = TBrOptionDefaults.CreateStartupOptions( false );
                        }

                        // Read the options from the databases and the system registry. Now or perhaps later, this reader will
                        // generalize to handle virtual databases, so its top level arguments and labels are generalized, too.
                        if ( readOnlySetupOptions )
                        {
                            // The setup-only read loads just the zparams options and the
                            // installation list. The full read adds zbigparams before them and the
                            // memory, web map and error tables after them.
                            if ( isVerboseMessage )
                                SynchronizeProgress( "Reading " + "DB " + "Options..." );

                            ReadDbOptions( optionsData, sqlQuery );

                            if ( isVerboseMessage )
                                SynchronizeProgress( "Reading " + "DUS " + "Options..." );

                            ReadDusList( optionsData, sqlQuery );
                        }
                        else
                        {
                            if ( isVerboseMessage )
                                SynchronizeProgress( "Reading " + "BDB " + "Options..." );

                            // Each reader replaces the SQL of the same sqlQuery and executes it,
                            // so the readers run one after another on one connection.
                            ReadBigDbOptions( optionsData, sqlQuery );

                            if ( isVerboseMessage )
                                SynchronizeProgress( "Reading " + "DB " + "Options..." );

                            ReadDbOptions( optionsData, sqlQuery );

                            if ( isVerboseMessage )
                                SynchronizeProgress( "Reading " + "DUS " + "Options..." );

                            ReadDusList( optionsData, sqlQuery );

                            if ( isVerboseMessage )
                                SynchronizeProgress( "Reading " + "MEM " + "Options..." );

                            ReadSqlsMemoryLimit( optionsData, sqlQuery );

                            if ( isVerboseMessage )
                                SynchronizeProgress( "Reading " + "WEB " + "Options..." );

                            ReadWebMappings( optionsData, sqlQuery );

                            if ( isVerboseMessage )
                                SynchronizeProgress( "Reading " + "ERR " + "Options..." );

                            ReadErrorCategories( optionsData, sqlQuery );

                            if ( isVerboseMessage )
                                SynchronizeProgress( "Reading " + "USERERR " + "Options..." );

                            ReadUserDefinedErrorCategories( optionsData, sqlQuery );

                            if ( isVerboseMessage )
                                SynchronizeProgress( "Reading " + "Options..." );
                        }
                        optionsRead = true;
                    }
                    finally
                    {
                        // This runs even when a read throws, so a partly read option set is still
                        // marked clean; it replaces the global startup options in the reread case
                        // only when every read completed.
                        if ( !loadStartedFromZero && optionsRead )
                        {
                            BrGlobalVariables.SetStartupOptions( optionsData );
                        }
                        optionsData.ClearDirty();
                    } // finally

                    // BR 7385:  If not registered, but set to auto register, then register now:
                    if ( !optionsData.GetOptionValue<bool>( TBrOptionCode.RegisteredInstallation ) && optionsData.GetOptionValue<bool>( TBrOptionCode.AutoRegisterInstallation ) )
                    {
                        // Example: RegisteredInstallation false and AutoRegisterInstallation true
                        // sets it to true. ReadDusList has already set it to true when this
                        // installation's GUID was found in zinstallations.
                        optionsData.SetOptionValue<bool>( TBrOptionCode.RegisteredInstallation, true, true );
                    }
                }

                // Dirty options only produce the Writing message here and then have their flags
                // cleared. Existing data with nothing dirty gets the "No options were changed."
                // message instead.
                if ( optionsData.IsDirty() )
                {
                    SynchronizeProgress( "Writing " + "" + "Options..." );
                    optionsData.ClearDirty();
                }
                else if ( wasUpdateConnect )
                {
                    SynchronizeProgress( "No options were changed." );
                }

                // The same object, whether freshly loaded or passed in for update, becomes the
                // result.
                SetResult( optionsData );
                isSuccess = true;
            }
            catch ( System.Data.SqlClient.SqlException sqlError )
            {
                string sql;
                string stateText;

                // A null sqlQuery means the exception came before any query was obtained, for
                // example while opening one, so it is reported as a connection error. Otherwise
                // the query's state and its SQL text are added to show which statement failed.
                if ( sqlQuery != null )
                {
                    stateText = sqlQuery.State.ToString();
                    // If GetSQL returns null, the null-conditional gives a null SQL, which
                    // String.Format prints as an empty part.
                    sql = GetSQL()?.SQL;
                    SetError( new TBrError( TBrErrorCodes.Query,
                        String.Format( "SQL error in state {0}: \"{1}\"\r\n{2}", stateText, sqlError.Message, sql ) ) );
                }
                else
                {
                    SetError( new TBrError( TBrErrorCodes.Connection, sqlError.Message ) );
                }
                isSuccess = false;
            }
            catch( Exception ex )
            {
                // This also catches the "Invalid database content" exceptions thrown by
                // ReadDbOptions, so a malformed zparams row ends the whole load with an Unexpected
                // error.
                SetError( new TBrError( TBrErrorCodes.Unexpected, ex.Message ) );
                isSuccess = false;
            }
            finally
            {
                // The query is disposed whichever path created it, including after an error.
                if ( sqlQuery != null )
                    sqlQuery.Dispose();
            }

            return isSuccess;
        }  //  WaitUpdate()

        public static void ReadBigDbOptions( IBrOptionsData rv_optionsData, IBrQuery rv_sqlQuery )
        {
            // Every zbigparams row is matched by name against the option set. Names with no
            // matching option are skipped without any log entry, unlike in ReadDbOptions.
            rv_sqlQuery.SQL = "SELECT paramname, paramvalue FROM zbigparams";
            rv_sqlQuery.Execute();

            while ( !rv_sqlQuery.EOF )
            {
                string paramName = rv_sqlQuery.FieldByName( "paramname" ).AsString();
                string paramValue = rv_sqlQuery.FieldByName( "paramvalue" ).AsString();
                IBrOptionsItem brOption = rv_optionsData.FindOption( paramName );
                if ( brOption != null )
                {
                    brOption.SetPersistentString( paramValue );
                }
                rv_sqlQuery.Next();
            }
            // Closed so the next reader can reuse the same query object.
            rv_sqlQuery.Close();
        }  //  ReadBigDbOptions()

        //------------------------------------------------------------------------------

        public static void ReadDbOptions( IBrOptionsData rv_optionsData, IBrQuery rv_sqlQuery )
        {
            // The join yields a NULL hostname both when hostnode_id is NULL and when it points at
            // no zinstallations row, so both cases are treated alike below. A NULL is read as
            // DBNull, which IBrField.IsNull does not count, and as an empty string.
            string sql =
                "SELECT RTRIM(zp.paramname) AS paramname, " +
                "RTRIM(zp.paramvalue) AS paramvalue, " +
                " RTRIM(zi.hostname) AS hostname " +
                "FROM zparams zp " +
                "LEFT OUTER JOIN zinstallations zi " +
                  "ON zp.hostnode_id = zi.hostnode_id " +
                " ORDER BY zp.paramname, zp.hostnode_id";

            rv_sqlQuery.SQLPackage = new TSQLPackage( sql );
            rv_sqlQuery.SQLPackage.AddParameter( "@LocalHostName",
                BrGlobalVariables.GetOptionValue<string>( TBrOptionCode.LocalHostName ) );
            rv_sqlQuery.Execute();

            string paramName;
            string paramValue;
            IBrOptionsItem brOption;

            // Tagged options hold one value per host, so each of their rows must carry a hostname
            // and is stored under that host. Untagged options hold a single value and must have no
            // host. Example: a row for an untagged option whose hostnode_id joins to an
            // installation throws and aborts the load.
            while ( !rv_sqlQuery.EOF )
            {
                paramName = rv_sqlQuery.FieldByName( "paramname" ).AsString();
                brOption = rv_optionsData.FindOption( paramName );
                if ( brOption != null )
                {
                    paramValue = rv_sqlQuery.FieldByName( "paramvalue" ).AsString();
                    if ( brOption.IsTagged() )
                    {
                        if ( string.IsNullOrEmpty( rv_sqlQuery.FieldByName( "hostname" ).AsString() ) )
                        {
                            throw new Exception( string.Format( "Invalid database content:  zparams table contains a row\r\nwith a NULL hostnode_id for option {0}",
                                brOption.GetOptionName() ) );
                        }

                        brOption.SetPersistentString( paramValue,
                            rv_sqlQuery.FieldByName( "hostname" ).AsString() );
                    }
                    else
                    {
                        if ( string.IsNullOrEmpty( rv_sqlQuery.FieldByName( "hostname" ).AsString() ) )
                        {
                            brOption.SetPersistentString( paramValue );
                        }
                        else
                        {
                            throw new Exception( String.Format( "Invalid database content:  zparams table contains a row\r\nwith a non-NULL hostnode_id for option {0}",
                                brOption.GetOptionName() ) );
                        }
                    }
                }
                else
                {
                    // An unknown name is only logged, so extra rows in zparams do not stop the
                    // read.
                    Logger.LogWarn( string.Format( "Cannot find the option " + paramName ) );
                }
                rv_sqlQuery.Next();
            }
            rv_sqlQuery.Close();
        }  //  ReadDbOptions()

        //------------------------------------------------------------------------------

        public static void ReadDusList( IBrOptionsData rv_optionsData, IBrQuery rv_sqlQuery )
        {
            string sql =
                "select i.hostnode_id " +
                "      ,i.hostname " +
                "      ,i.installation_guid " +
                "      ,i.dusstatus " +
                "from zinstallations i " +
                "where i.dusstatus IN ( @DusMaster, @DusEnabled, @DusDisabled ) " +
                "order by hostname"
            ;

            // Only installations in one of the three DUS states are loaded, ordered by hostname.
            rv_sqlQuery.SQLPackage = new TSQLPackage( sql );
            rv_sqlQuery.SQLPackage.AddParameter( "@DusMaster", "master" );
            rv_sqlQuery.SQLPackage.AddParameter( "@DusEnabled", "enabled" );
            rv_sqlQuery.SQLPackage.AddParameter( "@DusDisabled", "disabled" );
            rv_sqlQuery.Execute();

            table_zinstallations tbl_Installations = rv_optionsData.GetOptionValue<table_zinstallations>( TBrOptionCode.DbUpdateServers );
            // The rows go into the table object returned for the DbUpdateServers option; the
            // lookups below search that table, not the query.
            tbl_Installations.LoadRecords( rv_sqlQuery );

            table_zinstallations.Record rowData;

            // If there is one, store the host name of the master installation.
            rowData = tbl_Installations.Records.FirstOrDefault( r => r.DusStatusSelected == BrGlobalConstants.DusStatus.master );
            // With several master rows, the first in hostname order wins. With none, ClusterMaster
            // becomes an empty string.
            rv_optionsData.SetOptionValue<string>( TBrOptionCode.ClusterMaster, rowData == null ? string.Empty : rowData.hostname, true );

            // Set IsRegistered and LocalHostName for this installation:
            Guid installationGid = rv_optionsData.GetOptionValue<Guid>( TBrOptionCode.InstallationGUID );
            // A row whose GUID matches InstallationGUID marks this installation registered and
            // supplies its host name. With no match, both options keep their current values.
            rowData = tbl_Installations.Records.FirstOrDefault( r => r.installation_guid == installationGid );
            if ( rowData != null )
            {
                rv_optionsData.SetOptionValue<bool>( TBrOptionCode.RegisteredInstallation, true, true );
                rv_optionsData.SetOptionValue<string>( TBrOptionCode.LocalHostName, rowData.hostname, true );
            }
        }

        //------------------------------------------------------------------------------

        public static void ReadErrorCategories( IBrOptionsData rv_optionsData, IBrQuery rv_sqlQuery )
        {
            // Loads all error category names, ordered by errorcategory, into the table object held
            // by the ErrorCategories option.
            rv_sqlQuery.SQL = "SELECT errorcategory, categoryname, categorytype " +
                "FROM errorcategorynames " +
                "ORDER BY errorcategory";
            rv_sqlQuery.Execute();

            table_errorcategorynames catNames = rv_optionsData.GetOptionValue<table_errorcategorynames>(
                TBrOptionCode.ErrorCategories );

            catNames.LoadRecords( rv_sqlQuery );
        }  //  ReadErrorCategories()

        //------------------------------------------------------------------------------

        public static void ReadSqlsMemoryLimit( IBrOptionsData rv_optionsData, IBrQuery rv_sqlQuery )
        {
        }  //  ReadSqlsMemoryLimit()

        //------------------------------------------------------------------------------

        public static void ReadUserDefinedErrorCategories( IBrOptionsData rv_optionsData, IBrQuery rv_sqlQuery )
        {
            // The LEFT JOIN keeps error codes whose product_id has no backupproducts row; those
            // rows get a NULL productname.
            rv_sqlQuery.SQL = "SELECT B.productname, E.proprietaryerrorcode, errorcategory " +
                "FROM errorcategories E " +
                "LEFT JOIN backupproducts B ON E.product_id = B.product_id " +
                "ORDER BY errorcategory";
            rv_sqlQuery.Execute();

            table_errorcategories usrErrs = rv_optionsData.GetOptionValue<table_errorcategories>(
                TBrOptionCode.UserDefErrors );

            usrErrs.LoadRecords( rv_sqlQuery );
        }  //  ReadUserDefinedErrorCategories()

        //------------------------------------------------------------------------------

        public static void ReadWebMappings( IBrOptionsData rv_optionsData, IBrQuery rv_sqlQuery )
        {
            // RTRIM strips trailing blanks from each URL and file path before they reach the
            // WebMap table.
            rv_sqlQuery.SQL = "SELECT RTRIM( weburl ) weburl, RTRIM( filepath ) filepath " +
                "FROM zwebpathmap";
            rv_sqlQuery.Execute();

            table_zwebpathmap webMap = rv_optionsData.GetOptionValue<table_zwebpathmap>(
                TBrOptionCode.WebMap );

            webMap.LoadRecords( rv_sqlQuery );
        }  //  ReadWebMappings()

        //------------------------------------------------------------------------------

        public void ReadEmailSettings( IBrOptionsData rv_optionsData )
        {
            // Unlike the static readers, this method and the three below open their own query from
            // WaitSqlQuery and dispose it through using, so they do not depend on WaitUpdate's
            // connection.
            using ( IBrQuery SqlQuery = this.WaitSqlQuery() )
            {
                // The LIKE patterns contain no wildcards, so the query returns only the rows with
                // these two names. Each row is then compared case-insensitively, and the matching
                // option is set from its value.
                SqlQuery.SQL = "select paramname, paramvalue from zparams WITH (nolock) where paramname like 'EmailFrom' OR paramname like 'EmailServer'";
                SqlQuery.Execute();
                while ( !SqlQuery.EOF )
                {
                    if ( String.Compare( SqlQuery.FieldByName( "paramname" ).AsString(), "EmailFrom", true ) == 0 )
                    {
                        rv_optionsData.SetOptionValue<string>( TBrOptionCode.EmailFrom,
                            SqlQuery.FieldByName( "paramvalue" ).AsString(), true );
                    }
                    if ( String.Compare( SqlQuery.FieldByName( "paramname" ).AsString(), "EmailServer", true ) == 0 )
                    {
                        rv_optionsData.SetOptionValue<string>( TBrOptionCode.EmailServer,
                            SqlQuery.FieldByName( "paramvalue" ).AsString(), true );
                    }
                    SqlQuery.Next();
                }
            } // using SqlQuery
        }


        //------------------------------------------------------------------------------

        public void ReadDateBoundaryHour( IBrOptionsData rv_optionsData )
        {
            using ( IBrQuery SqlQuery = this.WaitSqlQuery() )
            {
                SqlQuery.SQL = "select paramname, paramvalue from zparams WITH (nolock) where paramname like 'DateBoundaryHour'";
                SqlQuery.Execute();
                // Reads the row the query is on right after Execute, passing 0 to
                // AsNullableInteger.
                rv_optionsData.SetOptionValue<int>( TBrOptionCode.DateBoundaryHour,
                    SqlQuery.FieldByName( "paramvalue" ).AsNullableInteger( 0 ).Value, true );
            } // using SqlQuery
        }

        //------------------------------------------------------------------------------

        public void ReadFlexMaxRows( IBrOptionsData rv_optionsData )
        {
            using ( IBrQuery SqlQuery = this.WaitSqlQuery() )
            {
                SqlQuery.SQL = "select paramname, paramvalue from zparams WITH (nolock) where paramname like 'FlexMaxRows'";
                SqlQuery.Execute();
                // SetOptionValue runs only when FieldByName returns a field. The value comes from
                // the row the query is on after Execute.
                if ( SqlQuery.FieldByName( "paramvalue" ) != null )
                    rv_optionsData.SetOptionValue<int>( TBrOptionCode.FlexMaxRows,
                        SqlQuery.FieldByName( "paramvalue" ).AsInteger( 0 ), true );
            } // using SqlQuery
        }

        //------------------------------------------------------------------------------

        public void ReadSfOrangeStatusName( IBrOptionsData rv_optionsData )
        {
            using ( IBrQuery SqlQuery = this.WaitSqlQuery() )
            {
                SqlQuery.SQL = "select paramname, paramvalue from zparams WITH (nolock) where paramname like 'SfOrangeStatusName'";
                SqlQuery.Execute();
                // Same pattern as ReadFlexMaxRows, but the value is stored as a string.
                if ( SqlQuery.FieldByName( "paramvalue" ) != null )
                    rv_optionsData.SetOptionValue<string>( TBrOptionCode.SfOrangeStatusName,
                        SqlQuery.FieldByName( "paramvalue" ).AsString(), true );
            } // using SqlQuery
        }

        //------------------------------------------------------------------------------

        public static void RunSPRecategorizeErrorSets( IBrOptionsData rv_optionsData, IBrQuery rv_sqlQuery )
        {
            // ApplyCategorization works as a one-shot request. When it is set, the stored
            // procedure runs on a new connection from the global database and the flag is then set
            // back to false.
            if ( rv_optionsData.GetOptionValue<bool>( TBrOptionCode.ApplyCategorization ) )
            {
                // Don't temper with DetailReport instance:  use this function from the ViewOptions.aspx page:
                IBrQuery detailQuery = BrGlobalVariables.Database.WaitQueryConnect( null );
                detailQuery.SQL = "EXEC RecategorizeErrorSets";
                detailQuery.ExecuteNonQuery();
                rv_optionsData.SetOptionValue<bool>( TBrOptionCode.ApplyCategorization, false, true );
            }
        }

        //------------------------------------------------------------------------------

        public static void WriteBigDbOptions( IBrOptionsData rv_optionsData, IBrQuery rv_sqlQuery )
        {
            // The MERGE updates the zbigparams row with the same paramname or inserts a new one,
            // so each execution is an upsert for one option.
            string sql =
                @"
                MERGE dbo.zbigparams AS trg
                USING (SELECT @paramname, @paramvalue) AS src (paramname, paramvalue)
                ON (trg.paramname = src.paramname)
                WHEN MATCHED THEN
                    UPDATE SET paramvalue = src.paramvalue
                WHEN NOT MATCHED THEN
                    INSERT (paramname, paramvalue)
                    VALUES (src.paramname, src.paramvalue)
                ;
            ";
            rv_sqlQuery.SQLPackage = new TSQLPackage( sql );
            // Both parameters are added once, and only their values change for each option, so one
            // package serves every execution in the loop.
            TSQLPackage.Parameter<string> paramNameP = rv_sqlQuery.SQLPackage.AddParameter<string>( "@paramname", String.Empty );
            TSQLPackage.Parameter<string> paramValueP = rv_sqlQuery.SQLPackage.AddParameter<string>( "@paramvalue", String.Empty );

            // Only dirty options from the registry repository are written. This method does not
            // clear their dirty flags.
            var vOption = rv_optionsData.Where(
                opt => opt.GetOptionRepository() == TBrOptionRepository.BR_REGISTRY_REPOSITORY && opt.IsDirty()
                );
            foreach ( IBrOptionsItem opt in vOption )
            {
                paramNameP.Value = opt.GetOptionName();
                paramValueP.Value = opt.GetOptionValue<string>();
                rv_sqlQuery.ExecuteNonQuery();
            }
        }  //  WriteBigDbOptions()
    }  //  TBrOptionsDbo : TBrSqlDbo
}

/*
 * Reads and writes package records through stored procedures, plus two inline queries over
 * dbo.zinstallations. Each procedure call builds a fresh list of SqlParameter and hands it to the
 * inherited Execute_StoredProcedure, Execute_Get or Execute_GetList. Write calls return the int
 * left in the last parameter, cast to Common.Enums.EDBResult. The object is reached through
 * Instance, which keeps it in the inherited _instance field. The two inline-query methods open
 * their own connection from DbHelper and close it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

using DAL;

using Entities;

namespace DAL
{
    /// <summary>
    /// Data access object for Package rows, with PackageMaterializator turning each returned row
    /// into a Package.
    /// </summary>
    public class PackageDAL : ItemDAO<Package, PackageMaterializator>
    {
        #region Constructor
        /// <summary>
        /// Protected, so callers go through Instance while subclasses can still be built.
        /// </summary>
        protected PackageDAL()
        {
        }
        #endregion
        #region Singleton
        /// <summary>
        /// Hides the base Instance with one typed to PackageDAL; the object is created on first
        /// access and reused after that, and it is cast back because _instance is declared in the
        /// base.
        /// </summary>
        public new static PackageDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new PackageDAL();

                return (PackageDAL)_instance;
            }
        }

        #endregion

        #region UmpPushNotificationPackage
        /// <summary>
        /// UmpPushNotificationPackage execution to notify RDCs that a package has landed
        /// </summary>
        /// <param name="hostNodeId"></param>
        /// <param name="packageId"></param>
        /// <param name="fileName"></param>
        /// <param name="startDatetime"></param>
        /// <returns></returns>
        public Common.Enums.EDBResult UmpPushNotificationPackage(int hostNodeId, int packageId, string fileName, DateTime startDatetime)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            sqlParameters.AddInputParameter("@hostNodeId", System.Data.SqlDbType.Int, hostNodeId);
            sqlParameters.AddInputParameter("@packageId", System.Data.SqlDbType.Int, packageId);
            sqlParameters.AddInputParameter("@fileName", System.Data.SqlDbType.VarChar, fileName);
            sqlParameters.AddInputParameter("@currentDateTime", System.Data.SqlDbType.DateTime, startDatetime);

            // An input/output code seeded with 0 and added last, because the return statement
            // reads it by position, so any new parameter must go above it.
            sqlParameters.AddInputOutputParameter("@errorcode", System.Data.SqlDbType.Int,0);

            Execute_StoredProcedure("UmpPushNotificationPackage", sqlParameters);

            // Takes the procedure's code from the last parameter and casts the int to EDBResult.
            return (Common.Enums.EDBResult)sqlParameters[sqlParameters.Count - 1].Value;
        }

        #endregion

        #region CRUD RdcPackage

        /// <summary>
        /// Saves an RDC package row from its descriptive fields; productId, auditMessage and
        /// userSid are null when omitted.
        /// </summary>
        public Common.Enums.EDBResult SaveRdcPackage(string packageType, string filePath, string enumBuild, string description, bool available, int? productId = null, string auditMessage = null, string userSid = null)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            sqlParameters.AddInputParameter("@packageType", System.Data.SqlDbType.VarChar, packageType);
            sqlParameters.AddInputParameter("@filePath", System.Data.SqlDbType.VarChar, filePath);
            sqlParameters.AddInputParameter("@enumBuild", System.Data.SqlDbType.VarChar, enumBuild);
            sqlParameters.AddInputParameter("@description", System.Data.SqlDbType.VarChar, description);
            // The bool is sent as 1 or 0 for the Bit parameter.
            sqlParameters.AddInputParameter("@available", System.Data.SqlDbType.Bit, available ? 1 : 0);
            sqlParameters.AddInputParameter("@productId", System.Data.SqlDbType.Int, productId);
            sqlParameters.AddInputParameter("@auditMessage", System.Data.SqlDbType.VarChar, auditMessage);
            sqlParameters.AddInputParameter("@userSid", System.Data.SqlDbType.VarChar, userSid);
            sqlParameters.AddInputOutputParameter("@packageId", System.Data.SqlDbType.Int, 0);
            // Must stay the last parameter, for the same read-by-position reason as in
            // UmpPushNotificationPackage.
            sqlParameters.AddInputOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);

            Execute_StoredProcedure("SaveRdcPackage", sqlParameters);

            return (Common.Enums.EDBResult)sqlParameters[sqlParameters.Count - 1].Value;
        }

        /// <summary>
        /// Targets the one package identified by productId and enumBuild.
        /// </summary>
        public Common.Enums.EDBResult MarkRdcPackageVersionAsDeprecated(int? productId, string enumBuild, string auditMessage = null, string userSid = null)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            sqlParameters.AddInputParameter("@productId", System.Data.SqlDbType.Int, productId);
            sqlParameters.AddInputParameter("@enumBuild", System.Data.SqlDbType.VarChar, enumBuild);
            sqlParameters.AddInputParameter("@auditMessage", System.Data.SqlDbType.VarChar, auditMessage);
            sqlParameters.AddInputParameter("@userSid", System.Data.SqlDbType.VarChar, userSid);
            sqlParameters.AddInputOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);

            // The procedure name says Package in the singular and is distinct from the plural
            // procedure used by MarkObsoleteRdcPackagesAsDeprecated.
            Execute_StoredProcedure("MarkObsoleteRdcPackageAsDeprecated", sqlParameters);

            return (Common.Enums.EDBResult)sqlParameters[sqlParameters.Count - 1].Value;
        }

        /// <summary>
        /// Passes a build threshold, and the procedure decides which packages it covers; no
        /// comparison is done here.
        /// </summary>
        public Common.Enums.EDBResult MarkObsoleteRdcPackagesAsDeprecated(int? productId, string enumBuildLessThanOrEqual, string auditMessage = null, string userSid = null)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            sqlParameters.AddInputParameter("@productId", System.Data.SqlDbType.Int, productId);
            sqlParameters.AddInputParameter("@enumBuildLessThanOrEqual", System.Data.SqlDbType.VarChar, enumBuildLessThanOrEqual);
            sqlParameters.AddInputParameter("@auditMessage", System.Data.SqlDbType.VarChar, auditMessage);
            sqlParameters.AddInputParameter("@userSid", System.Data.SqlDbType.VarChar, userSid);
            sqlParameters.AddInputOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);

            Execute_StoredProcedure("MarkObsoleteRdcPackagesAsDeprecated", sqlParameters);

            return (Common.Enums.EDBResult)sqlParameters[sqlParameters.Count - 1].Value;
        }

        /// <summary>
        /// Execute_Get returns one Package materialized from the procedure's result, and the three
        /// lookups below differ only in procedure and key.
        /// </summary>
        public Package GetRdcPackage(int? productId, string enumBuild)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            sqlParameters.AddInputParameter("@productId", System.Data.SqlDbType.Int, productId);
            sqlParameters.AddInputParameter("@enumBuild", System.Data.SqlDbType.VarChar, enumBuild);

            return Execute_Get("GetRdcPackage", sqlParameters);
        }

        public Package GetRdcPackageFromPath(string filePath)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            sqlParameters.AddInputParameter("@filePath", System.Data.SqlDbType.VarChar, filePath);

            return Execute_Get("GetRdcPackageFromPath", sqlParameters);
        }

        public Package GetRdcPackageByPackageId(int packageId)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            sqlParameters.AddInputParameter("@packageId", System.Data.SqlDbType.Int, packageId);

            return Execute_Get("GetRdcPackageByPackageId", sqlParameters);
        }

        /// <summary>
        /// Takes no key, and the empty parameter list is still handed to Execute_Get.
        /// </summary>
        public Package GetLatestDcfuRdcPackage()
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            return Execute_Get("GetLatestDcfuRdcPackage", sqlParameters);
        }

        public List<Package> GetRdcUpgradePackageList()
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            return Execute_GetList("GetRdcUpgradePackageList", sqlParameters);
        }

        public List<string> GetValidVersionsForPackages()
        {
            // The connection is obtained outside the try, so a failure here is not wrapped and the
            // finally does not run for it.
            SqlConnection connection = DbHelper.GetConnection(null, "GetValidVersionsForPackages");
            // NOLOCK reads without taking shared locks, so rows from uncommitted transactions can
            // appear; DISTINCT removes exact duplicates on the server.
            string query = "SELECT DISTINCT enum_build FROM dbo.zinstallations WITH (NOLOCK) WHERE decommissioned = 0";
            
            try
            {
                using(var reader = DbHelper.ExecuteReader(connection, query))
                {
                    // The HashSet merges values that only become equal after Trim, such as " 7.1"
                    // and "7.1", so the order of the returned list is not fixed.
                    HashSet<string> results = new HashSet<string>();
                    while(reader.Read())
                    {
                        // A database NULL is read as null and skipped below.
                        var version = reader.IsDBNull(0) ? null : reader.GetString(0);

                        // Null and empty versions are dropped, so a row without a build adds
                        // nothing.
                        if(!string.IsNullOrEmpty(version))
                        {
                            results.Add(version.Trim());
                        }
                    }

                    return results.ToList();
                }

            }
            catch (Exception ex)
            {
                // Any failure while reading is rethrown with this message, and the original is
                // kept as the inner exception.
                throw new System.Exception("Get all installed versions exception: ", ex);
            }
            finally
            {
                // Runs after the using block has disposed the reader, on success and on failure.
                connection.Close();
            }
        }

        public string GetCDCSelrifenVersion()
        {
            SqlConnection connection = DbHelper.GetConnection(null, "GetCDCSelrifenVersion");
            // Picks one build from rows whose dusstatus is 'master'; TOP 1 has no ORDER BY, so
            // with several such rows the one returned is not fixed.
            string query = "SELECT TOP 1 enum_build FROM dbo.zinstallations WITH (NOLOCK) WHERE dusstatus = 'master'";
            // Stays null when no row matches, and that null is what the method returns.
            string result = null;

            try
            {
                using (var reader = DbHelper.ExecuteReader(connection, query))
                {
                    
                    if (reader.Read())
                    {
                        // A NULL enum_build makes GetString throw, and the catch below passes that
                        // on in wrapped form.
                        result = reader.GetString(0);
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                throw new System.Exception("Get CDC installed version exception: ", ex);
            }
            finally
            {
                connection.Close();
            }

        }

        #endregion
    }
}

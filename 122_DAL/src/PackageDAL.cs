/*
 * Stores and queries RDC packages, sends push-notification requests and reads installed build
 * versions. Most methods fill a SqlParameter list and call a stored procedure through the
 * inherited ItemDAO helpers, with rows mapped into Package by PackageMaterializator. Write methods
 * add @errorcode as the last parameter and read it back from the end of the list, so it must stay
 * last. The two version queries instead open a DbHelper connection, run inline SQL and close the
 * connection in a finally block.
 */
using Common;
using Common.Enums;
using Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace DAL
{
    public class PackageMaterializator : MaterializatorBase<Package>
    {
        protected override Package ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Package>();
        }
    }

    public class PackageDAL : ItemDAO<
    Package,
        PackageMaterializator>
    {
        protected PackageDAL()
            : base()
        {
        }

        public static PackageDAL Instance
        {
            get
            {
                if (PackageDAL._instance == null)
                {
                    PackageDAL._instance = new PackageDAL();
                }
                return (PackageDAL)PackageDAL._instance;
            }
        }

        public EDBResult UmpPushNotificationPackage(
                            int hostNodeId,
                            int packageId,
                            string fileName,
                            DateTime startDatetime)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@hostNodeId", SqlDbType.Int, hostNodeId);
            parameters.AddInputParameter("@packageId", SqlDbType.Int, packageId);
            parameters.AddInputParameter("@fileName", SqlDbType.VarChar, fileName);
            parameters.AddInputParameter("@currentDateTime", SqlDbType.DateTime, startDatetime);

            // Seeding @errorcode with Success means the value read back stays Success unless the
            // procedure writes another code.
            parameters.AddInputOutputParameter("@errorcode", SqlDbType.Int, (int)EDBResult.Success);

            // Execute Query
            this.Execute_StoredProcedure("UmpPushNotificationPackage", parameters);

            // The last parameter is @errorcode; its value after the call is cast straight to
            // EDBResult.
            var res = (EDBResult)parameters[parameters.Count - 1].Value;

            return res;
        }
        /// <summary>
        /// Saves the RDC package info to the RDC packages table 
        /// </summary>
        /// <param name="packageType"></param>
        /// <param name="filePath"></param>
        /// <param name="enumBuild"></param>
        /// <param name="description"></param>
        /// <param name="available"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        public EDBResult SaveRdcPackage(
                                string packageType,
                                string filePath,
                                string enumBuild,
                                string description,
                                bool available,
                                int? productId = null,
                                string auditMessage = null,
                                string userSid = null)
        {
            // The optional arguments are added whether or not they are null.
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@packageType", SqlDbType.VarChar, packageType);
            parameters.AddInputParameter("@filePath", SqlDbType.VarChar, filePath);
            parameters.AddInputParameter("@enumBuild", SqlDbType.VarChar, enumBuild);
            parameters.AddInputParameter("@description", SqlDbType.VarChar, description);
            // The bool is sent as 1 or 0 for the bit parameter.
            parameters.AddInputParameter("@available", SqlDbType.Bit, available ? 1 : 0);
            parameters.AddInputParameter("@productId", SqlDbType.Int, productId);
            parameters.AddInputParameter("@auditMessage", SqlDbType.VarChar, auditMessage);
            parameters.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);
            // @packageId is an input/output parameter seeded with 0; the method returns only
            // @errorcode, which is added after it.
            parameters.AddInputOutputParameter("@packageId", SqlDbType.Int, 0);
            parameters.AddInputOutputParameter("@errorcode", SqlDbType.Int, (int)EDBResult.Success);

            // Execute Query
            Execute_StoredProcedure("SaveRdcPackage", parameters);

            var res = (EDBResult)parameters[parameters.Count - 1].Value;

            return res;
        }

        public EDBResult MarkRdcPackageVersionAsDeprecated(int? productId, string enumBuild, string auditMessage = null, string userSid = null)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@productId", SqlDbType.Int, productId);
            parameters.AddInputParameter("@enumBuild", SqlDbType.VarChar, enumBuild);
            parameters.AddInputParameter("@auditMessage", SqlDbType.VarChar, auditMessage);
            parameters.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);
            parameters.AddInputOutputParameter("@errorcode", SqlDbType.Int, (int)EDBResult.Success);

            Execute_StoredProcedure("MarkObsoleteRdcPackageAsDeprecated", parameters);

            var res = (EDBResult)parameters[parameters.Count - 1].Value;

            return res;
        }

        public EDBResult MarkObsoleteRdcPackagesAsDeprecated(int? productId, string enumBuildLessThanOrEqual, string auditMessage = null, string userSid = null)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@productId", SqlDbType.Int, productId);
            parameters.AddInputParameter("@enumBuildLessThanOrEqual", SqlDbType.VarChar, enumBuildLessThanOrEqual);
            parameters.AddInputParameter("@auditMessage", SqlDbType.VarChar, auditMessage);
            parameters.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);
            parameters.AddInputOutputParameter("@errorcode", SqlDbType.Int, (int)EDBResult.Success);

            Execute_StoredProcedure("MarkObsoleteRdcPackagesAsDeprecated", parameters);

            var res = (EDBResult)parameters[parameters.Count - 1].Value;

            return res;
        }

        /// <summary>
        /// Gets an available package that matches the specified criteria.
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="enumBuild"></param>
        /// <returns></returns>
        public Package GetRdcPackage(int? productId, string enumBuild)
        {
            // productId may be null; how a null is matched is left to the procedure.
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@productId", SqlDbType.Int, productId);
            parameters.AddInputParameter("@enumBuild", SqlDbType.VarChar, enumBuild);

            return Execute_Get("GetRdcPackage", parameters);
        }

        public Package GetRdcPackageFromPath(string filePath)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@filePath", SqlDbType.VarChar, filePath);

            return Execute_Get("GetRdcPackageFromPath", parameters);
        }

        /// <summary>
        /// Gets the package with the specified package id.
        /// </summary>
        /// <param name="packageId"></param>
        /// <returns></returns>
        public Package GetRdcPackageByPackageId(int packageId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@packageId", SqlDbType.Int, packageId);

            return Execute_Get("GetRdcPackageByPackageId", parameters);
        }

        /// <summary>
        /// Gets the latest RDC.exe DCFU upgrade packages
        /// </summary>
        /// <returns></returns>
        public Package GetLatestDcfuRdcPackage()
        {
            // Takes no inputs; which package counts as the latest is left to the procedure.
            List<SqlParameter> parameters = new List<SqlParameter>();

            return Execute_Get("GetLatestDcfuRdcPackage", parameters);
        }

        /// <summary>
        /// Returns every row the procedure yields, sending no parameters.
        /// </summary>
        public List<Package> GetRdcUpgradePackageList()
        {
            return Execute_GetList("GetRdcUpgradePackageList", new List<SqlParameter>());
        }

        //
        //   Gets all valid versions for packages
        //
        public List<string> GetValidVersionsForPackages()
        {
            // Each call opens its own connection and closes it in finally, whether reading
            // succeeds or throws.
            var cn = DbHelper.GetConnection();

            var query = "SELECT DISTINCT enum_build FROM dbo.zinstallations WITH (NOLOCK) WHERE decommissioned = 0";

            var versionsString = new HashSet<string>();

            try
            {
                using (var reader = DbHelper.ExecuteReader(cn, query))
                {
                    while (reader.Read())
                    {
                        // NULL and empty builds are skipped; the rest are trimmed into a HashSet,
                        // so "1.2 " and "1.2" count once. The returned list has no defined order.
                        var version = reader.IsDBNull(0) ? null : reader.GetString(0);

                        if (!string.IsNullOrEmpty(version))
                        {
                            versionsString.Add(version.Trim());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a general Exception with the original as
                // InnerException, so callers see this message first.
                throw new Exception("Get all installed versions exception: ", ex);
            }
            finally
            {
                cn.Close();
            }

            return versionsString.ToList();
        }

        //
        //   Gets CDC Selrifen version
        //
        public string GetCDCSelrifenVersion()
        {
            // Reads enum_build from one installation whose dusstatus is 'master'. TOP 1 has no
            // ORDER BY, so with several such rows any one of them may come back; with none the
            // method returns null.
            var cn = DbHelper.GetConnection();

            var query = "SELECT TOP 1 enum_build FROM dbo.zinstallations WITH (NOLOCK) WHERE dusstatus = 'master'";

            string cdcSelrifenVersion = null;

            try
            {
                using (var reader = DbHelper.ExecuteReader(cn, query))
                {
                    if (reader.Read())
                    {
                        // A NULL enum_build makes GetString throw, which reaches the caller
                        // wrapped like any other failure here.
                        cdcSelrifenVersion = reader.GetString(0);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Get CDC installed version exception: ", ex);
            }
            finally
            {
                cn.Close();
            }

            return cdcSelrifenVersion;
        }
    }
}

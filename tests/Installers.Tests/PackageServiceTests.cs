using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using DAL;
using Xunit;

namespace Installers.Tests
{
    /// <summary>
    /// The package service (131) from its start: the packages folder the database names is watched; a package zip
    /// dropped in it is checked and registered, a zip with bad metadata is refused.
    /// </summary>
    public class PackageServiceTests
    {
        private const int ProductId = 9131;
        private const string ProductName = "PackageServiceProduct";

        private static string PackageServiceExe => Path.Combine(ProgramRun.Root,
            "131_SelrifenPackageServiceCommon/Selrifen.Package.Service/bin", ProgramRun.Configuration, "Selrifen.Package.Service.exe");

        private static void Sql(string sql, params SqlParameter[] parameters)
        {
            using (var connection = DbHelper.GetConnection())
            {
                connection.Open();
                DbHelper.ExecuteNonQuery(connection, sql, parameters.ToList());
            }
        }

        private static string MakeZip(string folder, string name, string metadata)
        {
            string path = Path.Combine(folder, name);
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(zip.CreateEntry("metadata.xml").Open())) writer.Write(metadata);
                using (var writer = new StreamWriter(zip.CreateEntry("content/update.sql").Open())) writer.Write("SELECT 1;");
            }
            return path;
        }

        [Fact]
        public void A_package_dropped_in_the_watched_folder_is_registered_and_a_bad_one_refused()
        {
            string work = Path.Combine(Path.GetTempPath(), "package-service-" + Guid.NewGuid().ToString("N"));
            string folder = Path.Combine(work, "packages");
            Directory.CreateDirectory(folder);
            string goodBuild = "10.2.0.1 build 12a" + new Random().Next(1000, 9999);
            string badBuild = goodBuild + "9";
            // The files the test writes are owned by its user: the owner the package service must know.
            string ownerSid = "S-1-22-1-" + Mono.Unix.Native.Syscall.getuid();
            Sql("DELETE FROM zparams WHERE paramname = 'RDCPackagesRepositoryPath' AND hostnode_id IS NULL " +
                "INSERT INTO zparams (paramname, paramvalue) VALUES ('RDCPackagesRepositoryPath', @folder) " +
                "DELETE FROM zwebusers WHERE sid = @sid " +
                "INSERT INTO zwebusers (sid, username) VALUES (@sid, 'packages') " +
                "DELETE FROM backupproducts WHERE product_id = @product " +
                "INSERT INTO backupproducts (product_id, productname) VALUES (@product, @productName) " +
                "DELETE FROM zinstallations WHERE hostname IN ('package-service-dcs', 'package-service-rdc') " +
                "INSERT INTO zinstallations (hostname, enum_build) VALUES ('package-service-dcs', '10.2.0.1 build 12a100')",
                new SqlParameter("@folder", folder), new SqlParameter("@sid", ownerSid),
                new SqlParameter("@product", ProductId), new SqlParameter("@productName", ProductName));
            // A collector added as the web API's /api/dus-rdc adds it: no version known yet.
            Assert.Equal(Common.Enums.EDBResult.SUCCESS, DusDAL.Instance.AddDUSRDC(new Entities.DUS
                { DUSName = "package-service-rdc", Name = "rdc", InstallationId = Guid.NewGuid().ToString(), IsRdcHostnode = true }));

            using (var service = new ProgramRun(PackageServiceExe, ""))
            {
                Assert.True(ProgramRun.WaitFor(() => service.Output.Contains("Watching the packages folder")), service.Output);

                string good = MakeZip(work, "good-" + goodBuild.Substring(18) + ".zip",
                    $"<Package Type=\"SQLM\" Product=\"{ProductName}\" Version=\"{goodBuild}\"><Actions><Action Name=\"Run\" /></Actions></Package>");
                string bad = MakeZip(work, "bad-" + goodBuild.Substring(18) + ".zip",
                    $"<Package Type=\"SQLM\" Product=\"{ProductName}\" Version=\"{badBuild}\"></Package>");
                File.Copy(good, Path.Combine(folder, Path.GetFileName(good)));
                File.Copy(bad, Path.Combine(folder, Path.GetFileName(bad)));

                string deployable = Path.Combine(folder, "_deployable", Path.GetFileName(good));
                Entities.Package package = null;
                Assert.True(ProgramRun.WaitFor(() => (package = PackageDAL.Instance.GetRdcPackageFromPath(deployable)) != null), service.Output);
                Assert.Equal(("SQLM", goodBuild, ProductId, true), (package.Type, package.EnumBuild, package.ProductId.Value, package.Available));
                using (var zip = ZipFile.OpenRead(deployable))
                    Assert.Equal(new[] { "update.sql" }, zip.Entries.Select(e => e.FullName).ToArray());

                Assert.True(ProgramRun.WaitFor(() => service.Output.Contains(Path.GetFileName(bad) + ": Package does not have any Action defined")), service.Output);
                Assert.Null(PackageDAL.Instance.GetRdcPackage(ProductId, badBuild));
            }
        }

        [Fact]
        public void At_start_a_package_without_product_deprecates_the_older_ones_without_product()
        {
            string work = Path.Combine(Path.GetTempPath(), "package-service-" + Guid.NewGuid().ToString("N"));
            string folder = Path.Combine(work, "packages");
            Directory.CreateDirectory(folder);
            string suffix = new Random().Next(1000, 9999).ToString();
            string oldBuild = "10.2.0.1 build 12a1" + suffix, newBuild = "10.2.0.1 build 12a2" + suffix;
            string ownerSid = "S-1-22-1-" + Mono.Unix.Native.Syscall.getuid();
            Sql("DELETE FROM zparams WHERE paramname = 'RDCPackagesRepositoryPath' AND hostnode_id IS NULL " +
                "INSERT INTO zparams (paramname, paramvalue) VALUES ('RDCPackagesRepositoryPath', @folder) " +
                "DELETE FROM zwebusers WHERE sid = @sid " +
                "INSERT INTO zwebusers (sid, username) VALUES (@sid, 'packages') " +
                "DELETE FROM zinstallations WHERE hostname = 'package-service-dcs' " +
                "INSERT INTO zinstallations (hostname, enum_build) VALUES ('package-service-dcs', '10.2.0.1 build 12a100')",
                new SqlParameter("@folder", folder), new SqlParameter("@sid", ownerSid));
            MakeZip(folder, "old-" + suffix + ".zip", $"<Package Type=\"SQLM\" Version=\"{oldBuild}\"><Actions><Action Name=\"Run\" /></Actions></Package>");
            MakeZip(folder, "new-" + suffix + ".zip",
                $"<Package Type=\"SQLM\" Version=\"{newBuild}\" DeprecatesLessOrEqualThan=\"{oldBuild}\"><Actions><Action Name=\"Run\" /></Actions></Package>");

            using (var service = new ProgramRun(PackageServiceExe, ""))
            {
                Assert.True(ProgramRun.WaitFor(() => service.Output.Contains("Watching the packages folder")), service.Output);
                Assert.NotNull(PackageDAL.Instance.GetRdcPackage(null, newBuild));
                Assert.Null(PackageDAL.Instance.GetRdcPackage(null, oldBuild));
            }
        }
    }
}

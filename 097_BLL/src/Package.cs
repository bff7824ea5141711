using BLL.Backup_Reporting;
using Common;
using Common.Enums;
using DAL;
using Entities;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Business entry points for remote data collector upgrade packages: copying package files to a
    /// collector's storage folder, scheduling deployment, and cancelling pending exchanges.
    /// </summary>
    public class Package
    {
        /// <summary>
        ///     Remote data collection server file storage folder to keep packages data relative path
        /// </summary>
        private const string RDCPackageDestinationFolder = "packages";

        /// <summary>
        /// Validates File package size, and copys the file to the destination Host package folder storage
        /// </summary>
        /// <param name="hostNodeId">
        ///     Host Node id destination for the package
        /// </param>
        /// <param name="packageId">
        ///     Package Id 
        /// </param>
        /// Return the destination filePath package name 
        private static string CopyPackageToRDC(int hostNodeId, int packageId)
        {
            // Both lookups run before validation so the error messages below can name the package
            // and the collector.
            var package = PackageDAL.Instance.GetRdcPackageByPackageId(packageId);
            var dus = DusDAL.Instance.GetDUSbyHostId(hostNodeId);
            if (package == null || !package.Available)
                throw new Exception("The package selected " + package?.Description + " is not available any more.");

            // The storage path comes from the DUS list entry, not from the DUS fetched above; that
            // one is used only for the error text.
            var dusInfo = DusBLL.GetDUSList().Find(x => x.Id == hostNodeId);
            if (dusInfo == null || string.IsNullOrEmpty(dusInfo.RdcFileStoragePath))
                throw new Exception("The File Storage Path is invalid for " + (dus?.Name ?? dus?.DUSName) + " data collection server.");

            //Checks if the file is not null and exists
            var fileName = System.IO.Path.GetFileName(package.FilePath);
            // Checks the source file exists before any folder is created on the collector, so an
            // invalid package leaves nothing behind.
            if (string.IsNullOrEmpty(fileName) || !System.IO.File.Exists(package.FilePath) )
                throw new Exception("The File package name is invalid or doesn't exist. Please check the package file: " + package.FilePath);

            var packageDestination = System.IO.Path.Combine(dusInfo.RdcFileStoragePath, RDCPackageDestinationFolder);
            if (!System.IO.Directory.Exists(packageDestination))
                System.IO.Directory.CreateDirectory(packageDestination);

            // A new GUID prefix keeps repeated copies of the same package from colliding, e.g.
            // "3f2a..._setup.zip", so File.Copy never hits an existing target.
            var destinationFileName = System.Guid.NewGuid().ToString();
            destinationFileName += "_" + fileName;
            packageDestination = System.IO.Path.Combine(packageDestination, destinationFileName);
            System.IO.File.Copy(package.FilePath, packageDestination);
            // Only the generated file name is returned, not the full path; the scheduler stores it
            // relative to the collector's packages folder.
            packageDestination = System.IO.Path.GetFileName(packageDestination);
            return packageDestination;
        }

        /// <summary>
        /// Validates the selected package, copy the package file to the corresponding destination folder in remote data collection server, and inserts the schedule in rdcsupgradescheduler table
        /// </summary>
        /// <param name="hostNodeId">
        /// Remote data collector server Host id to upgrade/downgrade
        /// </param>
        /// <param name="packageId">
        /// Package to deploy
        /// </param>
        /// <param name="startDatetime">
        /// Start date time to launch the deployment
        /// </param>
        /// <returns></returns>
        public static EDBResult UmpPushNotificationPackage(int hostNodeId, int packageId, DateTime startDatetime)
        {
            //Package Entity setting properties check
            var PackageDestinationPath = CopyPackageToRDC(hostNodeId, packageId);

            //Schedule the package deployment in remote data collection server for start datetime
            return PackageDAL.Instance.UmpPushNotificationPackage(hostNodeId, packageId, PackageDestinationPath, startDatetime);
        }

        /// <summary>
        /// Gets the latest RDC package available
        /// </summary>
        /// <returns>
        /// The latest RDC package available
        /// </returns>
        public static Entities.Package GetLatestDcfuRdcPackage()
        {
           return PackageDAL.Instance.GetLatestDcfuRdcPackage();
        }

        /// <summary>
        ///  Gets package ist from UMP database
        /// </summary>
        /// <returns>
        ///  list of rdc'packages to schedule 
        /// </returns>
        public static List<Entities.Package> GetRdcUpgradePackageList()
        {
            return PackageDAL.Instance.GetRdcUpgradePackageList();
        }

        /// <summary>
        ///  Gets valid packages to send. 
        /// </summary>
        /// <returns></returns>
        public static List<DcfuExchangePackage> GetDcfuExchangePackagesList()
        {
            return DcfuExchangePackageDAL.Instance.GetDcfuExchangePackagesList();
        }

        /// <summary>
        /// Cancel a active exchange package.
        /// </summary>
        /// <param name="packageId"></param>
        /// <param name="destinationHostNodeId"></param>
        /// <returns>Gets the result of the operation.</returns>
        public static EDBResult CancelPackage(int packageId, int destinationHostNodeId)
        {
            // A package with no exchange row for this host cannot be cancelled.
            var item = RdcExchangedPackagesDAL.Instance.GetByPackageIdAndDestinationHost(packageId, destinationHostNodeId);

            if (item == null)
            {
                throw new Exception($"Packages selected doesn't exist.");
            }

            // Only Pending exchanges can be cancelled; any other status throws rather than
            // returning a failure result.
            if ((ERemoteDCSStatus)item.Status != ERemoteDCSStatus.Pending)
            {
                throw new Exception($"Only packages in status Pending can be canceled.");
            }

            return RdcExchangedPackagesDAL.Instance.CancelPackage(item.Id);
        }
        
        public static EDBResult PushChangeRdcsStatusNotification(int destinationHostNodeId, ERemoteDcsActionType remoteDcsActionType, string userSid)
        {
            return RdcExchangedPackagesDAL.Instance.PushChangeRdcsStatusNotification(destinationHostNodeId, remoteDcsActionType, userSid );
        }
    }
}

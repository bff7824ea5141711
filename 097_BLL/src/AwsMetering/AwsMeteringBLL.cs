/*
 * Thin business layer over the AwsMeteringDAL singleton: each method writes a debug log line and
 * forwards its arguments to the matching DAL call, returning its result unchanged.
 * ScheduleAwsMeteringRequest is the only method with its own logic: before scheduling, it reads an
 * install-type value from the local machine registry and passes the DAL a flag saying whether this
 * is an AWS metered cloud installation.
 */
using System;
using System.Collections.Generic;

using Common;
using Common.Enums;

using DAL.AwsMetering;

using Entities.AwsMetering;

using Microsoft.Win32;

namespace BLL.AwsMetering
{
    public class AwsMeteringBLL
    {
        /// <summary>
        /// Path under WOW6432Node, the registry view 32-bit programs see on 64-bit Windows; it is
        /// combined with LocalMachine in ScheduleAwsMeteringRequest.
        /// </summary>
        private static string DalneNoCloudkey = "SOFTWARE\\WOW6432Node\\DalneNoCloud\\";
        private static string InstallTypeName = "InstallType";
        private static string AwsInstallTypeValue = "AWS";

        /// <summary>
        /// GetLastestAwsMeteringStatus
        /// </summary>
        /// <returns></returns>
        public static AwsMeteringStatus GetLastestAwsMeteringStatus()
        {
            Log.Debug("AwsMeteringBLL.GetLastestAwsMeteringStatus");
            return AwsMeteringDAL.Instance.GetLastestAwsMeteringStatus();
        }

        public static EDBResult AddAwsMeteringStatus(DateTime startDatetime, DateTime startDatetimeLocal, int? requestId, int status, string message, int consecutiveFailures, string meteredKey)
        {
            Log.Debug("AwsMeteringBLL.AddAwsMeteringStatus");
            return AwsMeteringDAL.Instance.AddAwsMeteringStatus(startDatetime, startDatetimeLocal, requestId, status, message, consecutiveFailures, meteredKey);
        }

        public static EDBResult ScheduleAwsMeteringRequest(out int requestId)
        {
            Log.Debug("AwsMeteringBLL.ScheduleAwsMeteringRequest");
            // OpenSubKey returns null when the key does not exist, which leaves the AWS flag false
            // rather than failing.
            var key = Registry.LocalMachine.OpenSubKey(DalneNoCloudkey, true);

            
            var isAwsMeteredCloudInstallation = false;
            if (key != null)
            {
                // GetValue with a null default returns null when the value name is absent, so a
                // key without InstallType also means not AWS.
                var installTypeRegistryValue = key.GetValue(InstallTypeName, null);
                if (installTypeRegistryValue != null)
                {
                    var installTypeValue = installTypeRegistryValue.ToString();
                    // The comparison ignores case, so "aws" or "Aws" stored in the registry also
                    // set the flag.
                    if (string.Compare(AwsInstallTypeValue, installTypeValue, ignoreCase: true) == 0)
                    {
                        isAwsMeteredCloudInstallation = true;
                    }
                }
            }

            return AwsMeteringDAL.Instance.ScheduleAwsMeteringRequest(out requestId, isAwsMeteredCloudInstallation);
        }

        public static Dictionary<string, string> GetAllLicenseKeys()
        {
            Log.Debug("AwsMeteringBLL.GetAllLicenseKeys");
            return AwsMeteringDAL.Instance.GetAllLicenseKeys();
        }
    }
}

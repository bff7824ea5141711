using System;
using System.Dynamic;
using System.Linq;
using RenveVel.Dto;
using Selrifen.ManagedAPI.Extensions;

namespace RenveVel.Common
{
    /// <summary>
    /// Extension methods to de-couple specialized logic for enum lookup in the context of CompletedJob, if needed.
    /// </summary>
    public static class CompletedJobExtensions
    {
        /// <summary>
        /// Raw codes that are not enum members become Unknown instead of an undefined enum value.
        /// </summary>
        public static Constants.JobType GetJobType(this CompletedJob job)
        {
            if (Enum.IsDefined(typeof(Constants.JobType), job.JobType))
                return (Constants.JobType)job.JobType; // no need to use Cast<> since we already checked

            return Constants.JobType.Unknown;
        }

        public static Constants.MachineType GetNodeMachineType(this CompletedJob job)
        {
            if (Enum.IsDefined(typeof(Constants.MachineType), job.NodeMachineType))
                return (Constants.MachineType)job.NodeMachineType; // no need to use Cast<> since we already checked

            return Constants.MachineType.Undetected;
        }

        public static Constants.NodeHostType GetNodeHostType(this CompletedJob job)
        {
            if (Enum.IsDefined(typeof(Constants.NodeHostType), job.NodeHostType))
                return (Constants.NodeHostType)job.NodeHostType; // no need to use Cast<> since we already checked

            return Constants.NodeHostType.Unknown;
        }

        /// <summary>
        /// Undefined job types fall back to the canonical name, which in turn falls back on
        /// JobMethod.
        /// </summary>
        public static string GetJobTypeName(this CompletedJob job)
        {
            if (Enum.IsDefined(typeof(Constants.JobType), job.JobType))
                return ((Constants.JobType)job.JobType).GetStringValue();

            return job.GetCanonicalJobTypeName();
        }

        public static Constants.JobMethod GetJobMethod(this CompletedJob job)
        {
            if (Enum.IsDefined(typeof(Constants.JobMethod), job.JobMethod))
                return (Constants.JobMethod)job.JobMethod;

            return Constants.JobMethod.Unknown;
        }

        public static string GetJobMethodName(this CompletedJob job)
        {
            if (Enum.IsDefined(typeof(Constants.JobMethod), job.JobMethod))
                return ((Constants.JobMethod)job.JobMethod).GetStringValue();

            return "Unknown";
        }

        public static string GetJobStatusName(this CompletedJob job)
        {
            if (Enum.IsDefined(typeof(Constants.JobStatus), job.JobStatus))
                return ((Constants.JobStatus)job.JobStatus).GetStringValue();

            return "Unknown";
        }

        /// <summary>
        /// Job types that are missing from CanonicalLevelMap give "Unknown".
        /// </summary>
        public static string GetCanonicalLevel(this Constants.JobType jobType)
        {
            string result;

            if (Constants.CanonicalLevelMap.TryGetValue(jobType, out result))
                return result;

            return "Unknown";
        }


        /// <summary>
        /// Methods that are missing from the map are shown as "Full".
        /// </summary>
        public static string GetCanonicalNameFromMethod(this Constants.JobMethod jobMethod)
        {
            string result;

            if (Constants.CanonicalMethodNameMap.TryGetValue(jobMethod, out result))
                return result;

            return "Full";
        }

        /// <summary>
        /// Methods that are missing from the map get level 101, which matches the "Full" default
        /// name above.
        /// </summary>
        public static long GetCanonicalLevelFromMethod(this Constants.JobMethod jobMethod)
        {
            long result;

            if (Constants.CanonicalMethodLevelMap.TryGetValue(jobMethod, out result))
                return result;

            return 101L;
        }

        /// <summary>
        /// Returns the canonical job type name for display in the UI. Helps fill the gap of when
        /// at least two underlying job types are effectively the same from a user's perspective
        /// and it would be redundant to see two different job types.
        /// </summary>
        public static string GetCanonicalJobTypeName(this CompletedJob job)
        {
            // Preferrably by JobType
            if (Enum.IsDefined(typeof(Constants.JobType), job.JobType))
                return ((Constants.JobType)job.JobType).GetCanonicalLevel();

            // Fallback on JobMethod
            return GetJobMethod(job).GetCanonicalNameFromMethod();
        }

        /// <summary>
        /// Returns a canonical job level that can be used to group backup, merge, and replication jobs.
        /// </summary>
        public static long GetJobLevelCode(this CompletedJob job)
        {
            // Preferrably by JobType
            if (Enum.IsDefined(typeof(Constants.JobType), job.JobType))
                return job.JobType;

            // Fallback on JobMethod
            return GetJobMethod(job).GetCanonicalLevelFromMethod();
        }

        /// <summary>
        /// Example: machine type "A" and host type "B" give "A - B". Undefined codes use the
        /// Undetected and Unknown fallbacks.
        /// </summary>
        public static string GetProprietaryClientType(this CompletedJob job)
        {
            var machineType = job.GetNodeMachineType();
            var nodeHostType = job.GetNodeHostType();

            return machineType.GetStringValue() + " - " + nodeHostType.GetStringValue(); ;
        }

        public static string GetCaninicalClientType(this CompletedJob job)
        {
            // Collectively return Caninical Client Type for display in the UI.
            var machineType = job.GetNodeMachineType();

            // Both hypervisor VM kinds collapse into one label. Every other type except
            // PhysicalMachine becomes "Other".
            if (machineType == Constants.MachineType.HyperVVM ||
                machineType == Constants.MachineType.VsphereVM)
            {
                return "Virtual Machine";
            }

            if (machineType == Constants.MachineType.PhysicalMachine)
                return "Physical Machine";

            return "Other";
        }
    }
}

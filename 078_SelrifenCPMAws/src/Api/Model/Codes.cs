namespace Selrifen.CPMAws.Api.Model
{
    public enum AccountAuthenticationType
    {
        C = 0,
        R = 1,
        A = 2
    }

    /// <summary>
    /// N - No,
    /// Y - Yes,
    /// A - Yes, with failures.
    /// </summary>
    public enum Options
    {
        /// <summary>
        /// Numeric values are fixed so stored or compared integers keep their meaning; insert no
        /// members in between.
        /// </summary>
        N = 0,
        Y = 1,
        A = 2
    }


    /// <summary>
    /// I - Queued
    /// P - In progress,
    /// B - Success,
    /// A - Success, with failures,
    /// S - Skipped,
    /// D - Warning,
    /// F - Failed.
    /// M - Backup succeeded but vault copy failed
    /// </summary>
    public enum BackupStatuses
    {
        /// <summary>
        /// Names are the single letters the service sends; renaming a member breaks string parsing
        /// of that status.
        /// </summary>
        I = 0,
        P = 1,
        B = 2,
        A = 3,
        S = 4,
        D = 5,
        F = 6,
        M = 7
    }



    /// <summary>
    /// N - New.
    /// P - Pending.
    /// B - Success.
    /// A - Success, with failures.
    /// S - Skipped.
    /// D - Warning.
    /// F - Failed.
    /// M - Backup succeeded but vault copy failed.
    /// C - canceled.
    /// I - SKIPPED_ISOLATED_VPC.
    /// U - BACKUP_ENGINE_VERSION_NOT_SUPPORTED.
    /// </summary>
    public enum BackupSnapshotStatuses
    {
        N = 0,
        P = 1,
        B = 2,
        A = 3,
        S = 4,
        D = 5,
        F = 6,
        M = 7,
        C = 8,
        I = 9,
        U = 10
    }

    public enum CopyStatuses
    {
        I = 0,
        P = 1,
        /// <summary>
        /// Letter order and values differ from BackupStatuses, so values of the two enums must not
        /// be cast into each other.
        /// </summary>
        S = 2,
        V = 3,
        F = 4,
        A = 5,
        R = 6,
        D = 7,
        K = 8,
        G = 9
    }

    /// <summary>
    /// N = NOTHING
    /// I = INFO
    /// W = WARN
    /// E = ERROR
    /// F = FATAL
    /// </summary>
    public enum CpmLogStatus
    {
        N = 0,
        I = 1,
        W = 2,
        E = 3,
        F = 4
    }

    /// <summary>
    /// Lowercase member names match the service's strings; PascalCase would stop them parsing
    /// unless matching ignores case.
    /// </summary>
    public enum CpmSnapshotType
    {
        na = 0,
        ebs = 1,
        ebs_copy = 2,
        rds = 3,
        rds_copy = 4,
        redshift = 5,
        redshift_copy = 6,
        efs = 7,
        efs_copy = 8,
        dynamodb = 9,
        dynamodb_copy = 10,
        ec2 = 11,
        ec2_copy = 12,
        single_ami = 13,
        single_ami_copy = 14,
        only_ami = 15,
        only_ami_copy = 16,
        s3_backup = 17,
        s3_backup_copy = 18,
    }

    public enum DrStatuses
    {
        N = 0,
        P = 1,
        I = 2,
        S = 3,
        C = 4,
        /// <summary>
        /// F has its own value, so a parsed F can be told from C by value.
        /// </summary>
        F = 5
    }

    /// <summary>
    /// P - Pending,
    /// R - Running,
    /// A - Success,
    /// F - Failed.
    /// </summary>
    public enum RecoveryStatuses
    {
        P = 0,
        R = 1,
        A = 2,
        F = 3
    }

    /// <summary>
    /// I - ONLY_INSTANCE,
    /// V - ONLY_VOLUMES,
    /// R - INSTANCE_AND_VOL,
    /// A - ANY_TO_INSTANCE,
    /// C - ANY_TO_VOLUMES,
    /// D - ANY_TO_IMAGE,
    /// E - INSTANCE_AND_VOLUMES.
    /// </summary>
    public enum RecoveryTypes
    {
        I = 0,
        V = 1,
        R = 2,
        A = 3,
        C = 4,
        D = 5,
        E = 6
    }

    /// <summary>
    /// N = NONE
    /// P - Pending
    /// R - Running
    /// A - Completed OK
    /// F - Failed
    /// </summary>
    public enum S3RecoverStatuses
    {
        /// <summary>
        /// N is -1 so that 0 stays Pending.
        /// </summary>
        N = -1,
        P = 0,
        R = 1,
        A = 2,
        F = 3
    }
}

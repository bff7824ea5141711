/*
 * Numbers the kinds of backup data; Unknown is -1 and known kinds run 1 through 19, so
 * default(BackupType), 0, matches no member.
 */
namespace DataProtector
{
    internal enum BackupType
    {
        Unknown = -1,
        FileSystem = 1,
        db2 = 2,
        E2010 = 3,
        HANA = 4,
        idb = 5,
        Informix = 6,
        Lotus = 7,
        Mailbox = 8,
        MSESE = 9,
        mssharepoint = 10,
        MSSql = 11,
        MSVSSW = 12,
        Oracle8 = 13,
        SAP = 14,
        SAPDB = 15,
        Stream = 16,
        Sybase = 17,
        VEAgent = 18,
        VMware = 19,
    }
}

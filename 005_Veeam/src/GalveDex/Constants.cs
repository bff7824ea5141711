/*
 * Defines the option sets for version selection, session filtering, look-back windows, collection
 * source, query locking, restore point collection, NAS path handling and warning handling. Most
 * members carry a StringValue label, presumably for display. The numeric values are explicit, so
 * code that stores or compares them as integers depends on these exact numbers.
 */
using Selrifen.ManagedAPI;
using System;

namespace GalveDex
{
     public enum Version
     {
          ver5 = 0,
          ver6 = 1,
          autodetect = 2
     }

    public enum JobSessionTypes
    {
        /// <summary>
        /// In this enum and in NoLockQueries, RetainFullNasUNCPaths and WarningMessagesHandling,
        /// the member valued 0 is the one whose label begins with "Default:".
        /// </summary>
        [StringValue("Default: All sessions")]
        AllSessions = 0,

        [StringValue("Only sessions with tasks")]
        OnlySessionsWithTasks = 1
    }
    public enum ActivityLookBackDays
    {
        /// <summary>
        /// Days0 is -1, unlike Hours0 which is 0, while every other member's value equals its
        /// labelled day count, such as Days7 = 7.
        /// </summary>
        [StringValue("0 days")]
        Days0 = -1,

        [StringValue("1 days")]
        Days1 = 1,
        [StringValue("2 days")]
        Days2 = 2,
        [StringValue("3 days")]
        Days3 = 3,
        [StringValue("7 days")]
        Days7 = 7,
        [StringValue("10 days")]
        Days10 = 10
    }
    public enum ActivityLookBackHours
    {

        [StringValue("0 hours")]
        Hours0 = 0,
        [StringValue("4 hours")]
        Hours4 = 4,
        [StringValue("8 hours")]
        Hours8 = 8,
        [StringValue("12 hours")]
        Hours12 = 12,
        [StringValue("24 hours")]
        Hours24 = 24,
        [StringValue("48 hours")]
        Hours48 = 48
    }
    public enum CollectionMethod
    {
        [StringValue("SQL Server")]
        SQLServer = 0,
        [StringValue("PostgreSQL")]
        PostgreSQL = 1,
        [StringValue("PowerShell")]
        PowerShell = 2
    }

    public enum NoLockQueries
    {
        [StringValue("Default: NOLOCK enabled")]   
        DefaultEnabled = 0,

        [StringValue("NOLOCK disabled")]
        Disabled = 1
    }
    /// <summary>
    /// The labels grow in scope from None, to Missing Bytes, to Bytes + Restore Points, and the
    /// values 0, 1 and 2 follow that same order.
    /// </summary>
    public enum PowerShellRestorePointCollectionMode
    {
        [StringValue("None")]
        None = 0,

        [StringValue("Missing Bytes")]
        OnlyForMissingBytePoints = 1,

        [StringValue("Bytes + Restore Points")]
        All = 2
    }

    public enum RetainFullNasUNCPaths
    {
        [StringValue("Default: Off")]
        DefaultOff = 0,

        [StringValue("On")]
        On = 1
    }

    public enum WarningMessagesHandling
    {
        [StringValue("Default: Off")]
        DefaultOff = 0,

        [StringValue("X1 Error Set")]
        X1ErrorSet = 1
    }
}

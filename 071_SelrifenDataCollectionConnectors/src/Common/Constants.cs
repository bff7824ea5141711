/*
 * Holds string constants used as labels and lookup values: attribute names for storage units,
 * storage unit type names, raw values to compare against, and yes, no and not-applicable text.
 * Every member is a const, so its text is copied into each compiled caller. Changing a value
 * therefore means rebuilding those callers, and it changes every name or comparison that uses it.
 */
namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Common;

/// <summary>
/// Attribute names in display form, with spaces and capitals; the text itself, not the member name,
/// is what appears wherever a constant is used as a key.
/// </summary>
public static class StorageUnitAttributeConsts
{    
    public const string StorageType = "Storage Type";
    public const string StorageName = "Storage Name";
    public const string Free = "Free";
    public const string Used = "Used Capacity";
    public const string TotalCapacity = "Total Capacity";
    public const string State = "State";
    public const string NativeId = "Native ID";

    // System-specifics
    public const string Model = "Model";
    public const string Serial = "Serial Number";
    /// <summary>
    /// Holds the same text as Serial, so the two are interchangeable, and an attribute set under
    /// each would share one name.
    /// </summary>
    public const string SerialNumber = "Serial Number";
    public const string Version = "Software Version";
    public const string SystemName = "System Name";
    
    // DDE Node specific
    public const string NodeId = "Node Id";
    
    // Attribute keys
    public const string TypeAttr = "Type";
    public const string SecurityStyle = "Security Style";
    public const string PoolsCount = "Pools Count";
    public const string ReductionRatio = "Reduction Ratio";

    public const string TargetDedupEngines = "Target Dedup Engines";
    public const string DdeInstanceVersion = "DDE Instance Version";
    public const string CompressionEnabled = "Compression Enabled";
    public const string ThinProvisioned = "Thin Provisioned";
    public const string WriteProtected = "Write Protected";
    public const string LockState = "Lock State";
    public const string HardwareStatus = "Hardware Status";
    public const string HealthState = "Health State";
    public const string LifecycleState = "Lifecycle State";
    public const string OperationalState = "Operational State";
    
    // Capacity indicators
    public const string PhysicalCapacityCritical = "Physical Capacity Critical";
    public const string PhysicalCapacityWarning = "Physical Capacity Warning";
    public const string CapacitySavings = "Capacity Savings";
    public const string BeforeReduction = "Before Reduction";
    public const string AfterReduction = "After Reduction";
    public const string PhysicalTotalCapacity = "Physical Total Capacity";
    public const string PhysicalUsedCapacity = "Physical Used Capacity";
    public const string PhysicalFreeCapacity = "Physical Free Capacity";
    public const string PhysicalAllocatedSpace = "Physical Allocated Space";
    public const string PhysicalAllocatedWithinPools = "Physical Allocated Within Pools";
    public const string PhysicalUsagePercentage = "Physical Usage Percentage";
    public const string ReservedCapacity = "Reserved Capacity";
    public const string VirtualTotalCapacity = "Virtual Total Capacity";
    public const string VirtualUsedCapacity = "Virtual Used Capacity";
    public const string VirtualFreeCapacity = "Virtual Free Capacity";
    public const string VirtualAllocatedSpace = "Virtual Allocated Space";
    public const string VirtualAllocatedWithinPools = "Virtual Allocated Within Pools";
    public const string VirtualUsagePercentage = "Virtual Usage Percentage";
    /// <summary>
    /// These two percentage names end in a % sign, while the Percentage names above spell the word
    /// out, so matching must use the exact text.
    /// </summary>
    public const string VirtualCapacityRemainingPercent = "Virtual Capacity Remaining %";
    public const string VirtualUtilizationPercent = "Virtual Utilization %";
    public const string DiskTotalCapacity = "Disk Total Capacity";
    public const string DiskUsedCapacity = "Disk Used Capacity";
    public const string DiskAvailableCapacity = "Disk Available Capacity";
    public const string DiskUsagePercentage = "Disk Usage Percentage";
    
    // Snapshot/Cache indicators
    public const string SnapshotsCount = "Snapshots Count";
    public const string SnapshotsAllocated = "Snapshots Allocated";
    /// <summary>
    /// The hyphen and the spaces around it are part of the name.
    /// </summary>
    public const string SnapshotsSystemLimit = "Snapshots - System Limit";
    public const string SnapshotsUserLimit = "Snapshots - User Limit";
    public const string ReservedInternalSnapshotsPerDde = "Reserved Internal Snapshots per DDE";
    public const string AvailableFlashCache = "Available Flash Cache";
    public const string SSAExpressCapacity = "SSA Express Capacity";
}

/// <summary>
/// Type labels in mixed case; the DDE node and app labels are multi-word, with a space inside.
/// </summary>
public static class StorageUnitTypes
{
    public const string System = "System";
    public const string Pool = "Pool";
    public const string Filesystem = "Filesystem";
    public const string Volume = "Volume";
    public const string DDENode = "DDE Node";
    public const string DDEApp = "DDE App";
}

/// <summary>
/// Upper-case values such as FILESYSTEM differ in case from StorageUnitTypes labels like
/// Filesystem, so an ordinal comparison between the two sets does not match.
/// </summary>
public static class ProprietaryConstants
{
    // FS Type
    public const string FileSystem = "FILESYSTEM";
    public const string Volume = "VOLUME";
    // Provision Type
    public const string Provision_Thin = "THIN";
    // LifeCycle State
    public const string LifeCycle_Active = "ACTIVE";
    /// <summary>
    /// Same text as StorageUnitTypes.DDENode, unlike the upper-case values above; the app constants
    /// share the "DDE App " prefix except Standby, which is a bare word.
    /// </summary>
    public const string DDE_Node = "DDE Node";
    public const string DDE_App_A = "DDE App A";
    public const string DDE_App_B = "DDE App B";
    public const string DDE_App_Standby = "Standby";
}

/// <summary>
/// Fixed words for yes, no and not applicable, defined once so every user of them gets identical
/// text.
/// </summary>
public static class TextConstants
{
    public const string Yes = "Yes";
    public const string No = "No";
    public const string NotApplicable = "N/A";
}

/*
 * Display labels used as the Name of the StorageUnitAttribute records that ParseHelper builds. The
 * same label recurs across cluster, protection group and storage domain units, so a record is
 * identified by its label together with its Tier and StorageUnitKey. Changing a label changes what
 * consumers see and match on.
 */
using System;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.Consts;

public static class StorageUnitAttributeConsts
{
    public const string StorageType = "Storage Type";
    public const string StorageName = "Storage Name";
    public const string ClusterId = "Cluster Id";
    public const string PreComp = "Pre-Comp";
    public const string PostComp = "Post-Comp";
    /// <summary>
    /// The constant and label names differ here: CompressionFactor reads "Comp Ratio" and
    /// DedupFactor reads "Dedup Ratio".
    /// </summary>
    public const string CompressionFactor = "Comp Ratio";
    public const string PreDedup = "Pre-Dedup";
    public const string PostDedup = "Post-Dedup";
    public const string DedupFactor = "Dedup Ratio";
    public const string Encryption = "Encryption";
    public const string Model = "Model";
    public const string Serial = "Serial Number";
    public const string Version = "Software Version";
    public const string ImmutabilityStatus = "Immutability Status (Lock Enabled)";
    public const string ImmutabilityMode = "Immutability Mode";
    public const string MinimumLock = "Min Lock Days";
    public const string MaximumLock = "Max Lock Days";
}

/*
 * Holds storage-unit records that have no JSON mapping. StorageUnit keeps capacity, usage and
 * object count per unit, and each StorageUnitAttribute row is a name/value pair tied to a unit
 * through the same Guid key.
 */
using System;

namespace DataDomain.Dto.Storage
{
    public class StorageUnit
    {
        /// <summary>
        /// Being negative, -1 lies outside any real size or count, so it stays distinct from a
        /// genuine zero.
        /// </summary>
        public const long UNAVAILABLE = -1;

        public Guid StorageUnitKey { get; set; }

        public int ServerId { get; set; }

        public long Capacity { get; set; }

        public long Used { get; set; }

        public long ObjectCount { get; set; }

        /// <summary>
        /// Time when we last retrieved the details of the storage unit
        /// </summary>
        public long LastPulledDate { get; set; }
    }

    public class StorageUnitAttribute
    {
        public Guid StorageUnitKey { get; set; }
        public int Tier { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsAttribute { get; set; }
        public bool IsVisible { get; set; }
    }
}

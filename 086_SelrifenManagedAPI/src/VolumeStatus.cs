using System;

namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// This class encapsulates the flag values used by volume.status. These flags
    /// describes the data on a particular volume.
    /// </summary>
    public class VolumeStatus
    {
        /// <summary>
        /// These are plain values, not bits. Scratch (3) equals Full | Frozen, so compare with
        /// equality, not bit tests.
        /// </summary>
        public const Int64 Full = 1;
        public const Int64 Frozen = 2;
        public const Int64 Scratch = 3;
        public const Int64 Active = 4;
    }

    /// <summary>
    /// This class encapsulates the flag values used by volume.ejected. These flags
    /// describes the ejected status of a volume.
    /// </summary>
    public class VolumeEjectedStatus
    {
        /// <summary>
        /// Stored as 0 or 1 in volume.ejected.
        /// </summary>
        public const Int64 NotEjected = 0;
        public const Int64 Ejected = 1;
    }
}

using System;

namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// STAT
    /// </summary>
    public struct STAT
    {
        /// <summary>
        /// Size of the file
        /// </summary>
        public long FileSize;

        /// <summary>
        /// Last access time
        /// </summary>
        public DateTime LastAccessTime;

        /// <summary>
        /// Last write time
        /// </summary>
        public DateTime LastWriteTime;
    }
}

/*
 * Tracks whether a client is excluded completely: a null or empty path marks it fully excluded,
 * and once set, later paths cannot undo that.
 */
using Selrifen.ManagedAPI;

namespace BackupExec
{
    internal class PerClientExcludedTarget
    {
        public PerClientExcludedTarget( string pathName )
        {
            this.ExcludedAll = false;
            AddPath( pathName );
        }

        public void AddPath( string pathName )
        {
            if (ExcludedAll) return;
            if (string.IsNullOrEmpty( pathName ))

                ExcludedAll = true;
        }

        public bool ExcludedAll { get; private set; }
        public bool PartiallyExcluded => !ExcludedAll;
    }
}

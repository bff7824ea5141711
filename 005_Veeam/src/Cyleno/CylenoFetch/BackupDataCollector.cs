/*
 * Gives callers a separate copy of a file copy job's failure messages.
 */
namespace Veeam.VeeamFetch
{
    using System.Collections.Generic;

    internal partial class BackupDataCollector
    {
        internal partial class FileCopyJob
        {
            public List<string> GetFailureMessages()
            {
                // Copying means edits to the returned list leave FailureMessages unchanged.
                return new List<string>((IEnumerable<string>)this.FailureMessages);
            }
        }
    }
}

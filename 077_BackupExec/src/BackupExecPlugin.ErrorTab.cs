/*
 * Declares the plugin's collector interfaces and holds one error entry: code, text, and the
 * numeric value of its ErrorSet.
 */
using Selrifen.ManagedAPI;
using System;

namespace BackupExec
{
    public partial class BackupExecPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IMediaActivityCollector, IMediaInventoryCollector, IPolicyCollector
    {
    }

    public class ErrorTab
    {
        public String ErrorCode;
        public String ErrorText;
        public long ErrorSet;

        public ErrorTab(String errCode, String errText, Selrifen.ManagedAPI.ErrorSet errSet)
        {
            ErrorCode = errCode;
            ErrorText = errText;
            // The enum is cast to int and then widened to long.
            ErrorSet = (int)errSet;
        }
    }
}

/*
 * A backup client item that adds nothing to its readable data base class.
 */
using AlvaNix.Common;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrData
{
    public class TBrBackupClientItem : TBrReadableData, IBrBackupClientItem
    {
        public TBrBackupClientItem() : base()
        {
        }
    } //TBrBackupClientItem
} //AlvaNix.BrData

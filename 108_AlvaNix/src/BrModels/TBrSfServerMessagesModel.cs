/*
 * Model whose CreateDbo builds a TBrSfServerMessageDbo. GetBackupClientsData returns the result as
 * IBrBackupClientsData, or null when the result does not implement that interface.
 */
using AlvaNix.BrDbo;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrModels
{
    public class TBrSfServerMessagesModel : TBrStoppableModel
    {
        bool mv_bWriteHtml;

        public TBrSfServerMessagesModel(AlvaNix.Common.TComponent owner)
            : base(owner)
        {
        }

        protected override IBrDbo CreateDbo()
        {
            return new TBrSfServerMessageDbo();
        }

        public IBrBackupClientsData GetBackupClientsData()
        {
            return (GetDboResult()) as IBrBackupClientsData;
        }

        public void SetHtmlOutput(bool bHtmlOutput)
        {
            mv_bWriteHtml = bHtmlOutput;
        }
    }
}

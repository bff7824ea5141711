/*
 * A stoppable model for backup-client data that picks its data object from one flag:
 * TBrFlexHtmlDbo when HTML output is on, TBrBackupClientsDbo otherwise. The flag is read only
 * inside CreateDbo, so SetHtmlOutput affects data objects created after it is called.
 */
using AlvaNix.BrDbo;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.BrUtils;

namespace AlvaNix.BrModels
{
    public class TBrBackupClientsModel : TBrStoppableModel
    {
        /// <summary>
        /// Defaults to false, so without SetHtmlOutput(true) the plain data object is built.
        /// </summary>
        bool mv_bWriteHtml;

        public TBrBackupClientsModel(AlvaNix.Common.TComponent owner)
            : base(owner)
        {
        }

        protected override IBrDbo CreateDbo()
        {
            IBrDbo dbo = null;

            if (mv_bWriteHtml)
            {
                dbo = new TBrFlexHtmlDbo();
            }
            else
            {
                dbo = new TBrBackupClientsDbo();
            }

            return dbo;
        }

        public IBrBackupClientsData GetBackupClientsData()
        {
            // The as-cast yields null rather than throwing when the result does not implement
            // IBrBackupClientsData.
            return (GetDboResult()) as IBrBackupClientsData;
        }

        public void SetHtmlOutput(bool bHtmlOutput)
        {
            mv_bWriteHtml = bHtmlOutput;
        }
    }
}

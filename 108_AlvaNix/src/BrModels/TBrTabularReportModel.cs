/*
 * Report model whose DBO is chosen by the report code set through SetReportCode, and whose result
 * is read back as flex data.
 */
using AlvaNix.BrData;
using AlvaNix.BrDbo;
using AlvaNix.BrGlobals;
using AlvaNix.Common;

namespace AlvaNix.BrModels
{
    public class TBrTabularReportModel : TBrStoppableModel
    {
        #region fields

        TBrReportCode mv_nReportCode;

        #endregion
        #region properties
        #endregion
        #region osmf

        public TBrTabularReportModel(TComponent owner)
            : base(owner)
        {
        }

        #endregion
        #region virtuals

        /// <summary>
        /// Only CustomTabularReport yields a DBO; any other code returns null, so SetReportCode
        /// must be called before MakeBusy or GetLastSQL.
        /// </summary>
        protected override IBrDbo CreateDbo()
        {
            IBrDbo brDbo = null;

            switch (mv_nReportCode)
            {
                case TBrReportCode.CustomTabularReport:
                    brDbo = new TBrFloatingDatesFlexDbo();
                    break;
            }

            return brDbo;
        }

        /// <summary>
        /// Returns null when no result is held or the result is not IBrFlexData.
        /// </summary>
        public IBrFlexData GetFlexData()
        {
            // IsValid is implicitly checked here
            return GetDboResult() as IBrFlexData;
        }

        #endregion
        #region methods

        public void SetReportCode(TBrReportCode nReportCode)
        {
            mv_nReportCode = nReportCode;
        }

        #endregion
    }
}

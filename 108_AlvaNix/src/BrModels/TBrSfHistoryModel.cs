/*
 * Model for history data that defaults to HTML output: CreateDbo builds TBrSfHistoryHtmlDbo unless
 * SetHtmlFormat(false) has been called, and TBrSfHistoryDbo in that case. GetSfHistoryData casts
 * the base model's result to IBrSfHistoryData. The overrides of SetDboResult, GetDboResult and
 * WaitUpdate only forward to the base class.
 */
using AlvaNix.BrData;
using AlvaNix.BrDbo;
using AlvaNix.BrGlobals;
using AlvaNix.BrUtils;
using System;

namespace AlvaNix.BrModels
{
    public class TBrSfHistoryModel : TBrStoppableModel
    {
        /// <summary>
        /// True by default, unlike the HTML flags of the backup-clients and detail models, so plain
        /// data needs an explicit SetHtmlFormat(false).
        /// </summary>
        private bool mv_bWriteHtml = true;

        public TBrSfHistoryModel(AlvaNix.Common.TComponent owner)
            : base(owner)
        {
        }

        protected override AlvaNix.BrDbo.IBrDbo CreateDbo()
        {
            AlvaNix.BrDbo.IBrDbo dbo = null;
            if (mv_bWriteHtml)
            {
                dbo = new TBrSfHistoryHtmlDbo();
            }
            else
            {
                dbo = new TBrSfHistoryDbo();
            }
            return dbo;
        }

        protected override bool SetDboResult(IBrReadableData brDboResult)
        {
            return base.SetDboResult(brDboResult);
        }

        public override IBrReadableData GetDboResult()
        {
            return base.GetDboResult();
        }

        /// <summary>
        /// Null when the result does not implement IBrSfHistoryData.
        /// </summary>
        public IBrSfHistoryData GetSfHistoryData()
        {
            return (GetDboResult()) as IBrSfHistoryData;
        }

        /// <summary>
        /// Affects only data objects created after the call, because the flag is read inside
        /// CreateDbo.
        /// </summary>
        public void SetHtmlFormat(bool bDoHtml)
        {
            mv_bWriteHtml = bDoHtml;
        }

        public override bool WaitUpdate()
        {
            return base.WaitUpdate();
        }

        public int GetAlwaysGreenMask()
        {
            throw new NotImplementedException();
        }

        public int GetAlwaysRedMask()
        {
            throw new NotImplementedException();
        }

        public TBrSfGroup GetGroupBy(int nLevel)
        {
            throw new NotImplementedException();
        }

        public string GetGroupByName(int nLevel)
        {
            throw new NotImplementedException();
        }

        public string GetGroupByString(int nLevel)
        {
            throw new NotImplementedException();
        }

        public int CountDays()
        {
            throw new NotImplementedException();
        }

        public DateTime GetDate(int nDayIndex)
        {
            throw new NotImplementedException();
        }
    }
}

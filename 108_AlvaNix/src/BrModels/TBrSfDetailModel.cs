/*
 * Model for detail data that chooses its data object from three settings: a report id, an HTML
 * flag and an SLA flag. HTML mode without SLA builds TBrSfDetailHtmlDbo, and plain mode builds
 * TBrSfDetailDbo. The same result is exposed through two typed properties, and a server-message
 * cache is created on first use.
 */
using System;

using AlvaNix.BrDbo;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrModels
{
    public class TBrSfDetailModel : TBrStoppableModel
    {
        #region fields
        bool mv_bWriteHtml;
        bool mv_bForSla = false;
        string mv_strReportId;

        IBrSfServerMessageCache mv_serverMessageCache;
        #endregion

        public TBrSfDetailModel(AlvaNix.Common.TComponent owner)
            : base(owner)
        {
        }

        protected override IBrDbo CreateDbo()
        {
            IBrDbo dbo = null;
            // The branches are tested in order, so a nonempty report id takes precedence over both
            // flags, and HTML together with SLA takes precedence over plain HTML.
            if (!String.IsNullOrEmpty(mv_strReportId))
            {
                throw new NotImplementedException();
            }
            else if (mv_bWriteHtml && mv_bForSla)
            {
                throw new NotImplementedException();
            }
            else if (mv_bWriteHtml)
            {
                dbo = new TBrSfDetailHtmlDbo();
            }
            else
            {
                dbo = new TBrSfDetailDbo();
            }

            return dbo;
        }

        public string GetReportingTimeZone(string strReportId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// With no arguments it selects HTML without SLA; each call replaces both flags.
        /// </summary>
        public void SetHtmlFormat(bool bDoHtml = true, bool bForSla = false)
        {
            mv_bWriteHtml = bDoHtml;
            mv_bForSla = bForSla;
        }

        /// <summary>
        /// SfDetail and SfDetailPage cast the same result to different interfaces; each one is null
        /// when the result does not implement its interface.
        /// </summary>
        public IBrSfDetailData SfDetail { get { return (GetDboResult()) as IBrSfDetailData; } }
        public IBrReportOutputTextData SfDetailPage { get { return (GetDboResult()) as IBrReportOutputTextData; } }

        /// <summary>
        /// Created on the first read, and the same instance is returned on every later read.
        /// </summary>
        public IBrSfServerMessageCache ServerMessages
        {
            get
            {
                if (mv_serverMessageCache == null)
                {
                    mv_serverMessageCache = new TBrSfServerMessageCache();
                }
                return mv_serverMessageCache;
            }
        }
    }
}

using AlvaNix.BrModels;
using AlvaNix.BrData;
using AlvaNix.Common;

namespace AlvaNix.BrDbo
{
#if ALVANIX_TWINS // twin of IBrDbo in BrData/BrDbo.cs, the one the callers use (GetOutput, SetQueryCriteria)
    public interface IBrDbo : IBrModel
    {
        IBcError GetError();
        IBrReadableData GetResult();
        IBrWritableData GetWritableData();

        void SetCaptureOutput(bool capture);
        void SetControlLimits(bool isControlLimits);

        void SetWritableData(IBrWritableData brWritableData);

        void SetSQL(TSQLPackage sql);
        TSQLPackage GetSQL();

        //---------------------------------
        // Deprecate this set of methods
        //---------------------------------
        void SetSQL(string strSQL);
        void RequestSQL_deprecated(string strSQL);
    }
#endif

    /// <summary>
    /// Base for data objects that keep either a result or an error, never both at once.
    /// </summary>
    public abstract class TBrDbo : TBrModel, IBrDbo
    {
        private TSQLPackage mv_SQL;

        private IBrWritableData mv_brWritableData;

        private IBcError mv_brDboError;
        private IBrReadableData mv_brDboResult;

        protected bool mv_bCaptureOutput;
        protected bool mv_bControlLimits;

        protected TBrDbo()
            : base(null)
        {
        }

        public IBcError GetError()
        {
            return mv_brDboError;
        }

        public IBrReadableData GetResult()
        {
            return mv_brDboResult;
        }

        public IBrWritableData GetWritableData()
        {
            return mv_brWritableData;
        }

        public TSQLPackage GetSQL()
        {
            return mv_SQL;
        }

        public virtual IStringList GetOutput()
        {
            return null;
        }

        /// <summary>
        /// Locking follows only a successful busy transition, so a refused MakeBusy never locks.
        /// </summary>
        public override bool MakeBusy()
        {
            bool madeBusy = base.MakeBusy();

            if (madeBusy)
            {
                MakeLocked();
            }

            return madeBusy;
        }

        protected void MakeLocked()
        {
        }

        public override bool MakeReady()
        {
            bool madeReady = base.MakeReady();

            if (madeReady)
            {
                MakeUnlocked();
            }

            return madeReady;
        }

        protected void MakeUnlocked()
        {
        }

        public void SetCaptureOutput(bool capture)
        {
            mv_bCaptureOutput = capture;
        }

        public void SetControlLimits(bool isControlLimits)
        {
            mv_bControlLimits = isControlLimits;
        }

        /// <summary>
        /// A non-null error clears the result and is logged; passing null clears only the error and
        /// leaves the result.
        /// </summary>
        protected void SetError(IBcError brError)
        {
            mv_brDboError = brError;

            if (mv_brDboError != null)
            {
                mv_brDboResult = null;

                Logger.LogError(string.Format("{0}.SetError({1}: {2})", GetType().Name, mv_brDboError.GetErrorCode(), mv_brDboError.GetErrorDetail()));
            }
        }

        public virtual void SetQueryCriteria(IBrQueryCriteriaSet brQueryCriteria)
        {
            if (brQueryCriteria == null)
            {
                SetSQL(string.Empty);
            }
        }

        /// <summary>
        /// Setting a result clears any previous error so GetError reflects the latest outcome.
        /// </summary>
        protected void SetResult(IBrReadableData brData)
        {
            mv_brDboResult = brData;
            mv_brDboError = null;
        }

        public void SetSQL(TSQLPackage sql)
        {
            // mv_SQL must not be null here, because it is dereferenced at once for logging.
            mv_SQL = sql;

            Logger.LogInfo(string.Format("{0}.SetSQL: =-=-=-=-=-=-=", GetType().Name));
            // The full SQL text and every parameter go to the info log on each call.
            Logger.LogInfo(string.Format("{0}", mv_SQL.SQL));

            if (mv_SQL.Parameters.Count > 0)
            {
                Logger.LogInfo("Parameters:");
                foreach (var p in mv_SQL.Parameters)
                    Logger.LogInfo(string.Format("   {0}", p.ToString()));
            }
            Logger.LogInfo("=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=");
        }

        public void SetSQL(string strSQL)
        {
            SetSQL(new TSQLPackage(strSQL));
        }

        public virtual void SetWritableData(IBrWritableData brWritableData)
        {
            mv_brWritableData = brWritableData;
        }

        /// <summary>
        /// Stores the SQL first, so the update that follows sees the new statement.
        /// </summary>
        public void RequestSQL_deprecated(string strSQL)
        {
            SetSQL(strSQL);
            RequestUpdate();
        }
    }
}

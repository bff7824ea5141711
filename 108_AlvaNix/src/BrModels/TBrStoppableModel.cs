/*
 * Runs a query object (DBO) built by a subclass's CreateDbo and keeps its result, output and last
 * SQL for callers. Callers set query criteria and writable data first; MakeBusy then creates a
 * fresh DBO and hands both to it, and MakeReady drops it again. WaitUpdate runs the DBO
 * synchronously, while RequestUpdate starts it asynchronously and HandleDboReady later reads its
 * SQL, error and result. IsValid means only that a result is held.
 */
using AlvaNix.BrData;
using AlvaNix.BrDbo;
using AlvaNix.Common;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrModels
{
    public abstract class TBrStoppableModel : TBrModel, IBrModel
    {
        #region fields

        IBrQueryCriteriaSet mv_brQueryCriteria;
        IBrWritableData mv_brWritableData;
        /// <summary>
        /// Non-null only between a successful MakeBusy and the next successful MakeReady.
        /// </summary>
        IBrDbo mv_brDbo;
        IBrReadableData mv_brDboResult;
        IStringList mv_brDboOutput;

        IBcError mv_bcLastDboError;
        TSQLPackage mv_strLastSQL;

        bool mv_bControlLimits;

        #endregion
        #region properties
        #endregion
        #region osmf

        protected TBrStoppableModel(TComponent owner): base(owner)
        {
        }

        #endregion
        #region virtuals

        protected abstract IBrDbo CreateDbo();

        #endregion
        #region methods

        /// <summary>
        /// Stores the new result when none is held, even a null one. Otherwise it stores it only
        /// when it is non-null and not IsEqual to the held one, since &amp;&amp; binds before ||.
        /// Returns true on store, and WaitUpdate passes that on, so an unchanged result makes
        /// WaitUpdate return false.
        /// </summary>
        protected virtual bool SetDboResult(IBrReadableData brDboResult)
        {
            bool retVal = false;

            if (!IsValid() || brDboResult != null && !brDboResult.IsEqual(GetDboResult()))
            {
                mv_brDboResult = brDboResult;
                retVal = true;
            }

            return retVal;
        }

        public void SetControlLimits(bool isControlLimits)
        {
            mv_bControlLimits = isControlLimits;
        }

        protected virtual void SetDboOutput(IStringList brDboOutput)
        {
            mv_brDboOutput = brDboOutput;
        }

        /// <summary>
        /// Gets the error from the DBO
        /// </summary>
        /// <returns>error property from the DBO. Null if the DBO does not exist or does not have an error</returns>
        protected IBcError GetDboError()
        {
            IBcError retval = null;

            if(mv_brDbo != null)
            {
                retval = mv_brDbo.GetError();
            }

            return retval;
        }

        public void ClearDboResult()
        {
            mv_brDboResult = mv_brDboResult.DisposeObject();
        }

        public void FreeWritableData()
        {
            mv_brWritableData = mv_brWritableData.DisposeObject();
        }

        /// <summary>
        /// Goes through the virtual IsValid, so a subclass override can hide a stored result.
        /// </summary>
        public virtual IBrReadableData GetDboResult()
        {
            IBrReadableData result = null;

            if (IsValid())
            {
                result = mv_brDboResult;
            }

            return result;
        }

        public virtual IStringList GetDboOutput()
        {
            return mv_brDboOutput;
        }

        /// <summary>
        /// Uses the DBO of a running update if there is one; otherwise it builds a spare one from
        /// CreateDbo, which must then return a DBO. Either way the current criteria are applied
        /// before the SQL is read. The SQL saved by HandleDboReady is not what this returns.
        /// </summary>
        public TSQLPackage GetLastSQL()
        {
            IBrDbo brDbo = mv_brDbo;

            if (brDbo == null)
            {
                brDbo = CreateDbo();
            }

            brDbo.SetQueryCriteria(mv_brQueryCriteria);
            return brDbo.GetSQL();
        }

        public IBrQueryCriteriaSet GetQueryCriteria()
        {
            return mv_brQueryCriteria;
        }

        public IBrWritableData GetWritableData()
        {
            return mv_brWritableData;
        }

        /// <summary>
        /// Completes an asynchronous update, and while stopping it only calls MakeReady. The DBO
        /// error is read before GetResult, so if GetResult throws, the DBO's own error is kept. An
        /// Unexpected TBrError naming the class is built only when there is no DBO error.
        /// </summary>
        protected void HandleDboReady()
        {
            string strClassName = GetType().Name;

            IBrReadableData brDboResult = null;

            if (!IsStopping())
            {
                TSQLPackage sqlPackage = mv_brDbo.GetSQL();

                // An empty SQL package does not overwrite the last one kept.
                if (!sqlPackage.IsNullOrEmpty())
                {
                    mv_strLastSQL = sqlPackage;
                }

                mv_bcLastDboError = mv_brDbo.GetError();
                
                try
                {
                    brDboResult = mv_brDbo.GetResult();

                    if (brDboResult != null)
                    {
                        SetDboResult(brDboResult);
                    }
                }
                catch (System.Exception e)
                {
                    if (mv_bcLastDboError == null)
                    {
                        mv_bcLastDboError = new TBrError(TBrErrorCodes.Unexpected, $"{strClassName} DBO result is missing or invalid, but no DBO error: {e.Message}");
                    }
                }
            }

            // Runs in both branches so the model leaves the busy state even when stopping.
            MakeReady();
        }

        /// <summary>
        /// Returns false when no result is held, so false does not prove there is data; check
        /// IsValid as well.
        /// </summary>
        public bool IsEmpty()
        {
            bool result = false;

            if (IsValid())
            {
                IBrReadableData brDboResult = GetDboResult();
                if (brDboResult != null)
                {
                    result = brDboResult.IsEmpty();
                }
            }

            return result;
        }

        public override bool IsValid()
        {
            return mv_brDboResult != null;
        }

        /// <summary>
        /// Each run gets a new DBO. Criteria are passed only when the DBO has no SQL yet, so a DBO
        /// that builds its own SQL keeps it.
        /// </summary>
        public override bool MakeBusy()
        {
            bool retVal = base.MakeBusy();

            if (retVal)
            {
                mv_brDbo = CreateDbo();

                if (mv_brDbo.GetSQL().IsNullOrEmpty())
                {
                    if (mv_brQueryCriteria != null)
                    {
                        mv_brDbo.SetQueryCriteria(mv_brQueryCriteria);
                    }
                }

                var brWritableData = GetWritableData();

                if (brWritableData != null)
                {
                    mv_brDbo.SetWritableData(brWritableData);
                }
            }

            return retVal;
        }

        /// <summary>
        /// After this, GetDboError returns null and GetLastSQL builds a spare DBO.
        /// </summary>
        public override bool MakeReady()
        {
            bool retVal = base.MakeReady();

            if (retVal)
            {
                mv_brDbo = null;
            }

            return retVal;
        }

        /// <summary>
        /// Does nothing if the model is already busy; the result is stored only when HandleDboReady
        /// runs, not on return.
        /// </summary>
        public override void RequestUpdate()
        {
            if (MakeBusy())
            {
                SetAsyncUpdate(true);
                mv_brDbo.RequestUpdate();
            }
        }

        public void SetQueryCriteria(IBrQueryCriteriaSet brQueryCriteria)
        {
            mv_brQueryCriteria = brQueryCriteria;
        }

        public void SetWritableData(
            IBrWritableData brWritableData)
        {
            mv_brWritableData = brWritableData;
        }

        /// <summary>
        /// Returns false when the model is busy, when the DBO's WaitUpdate fails, or when
        /// SetDboResult keeps the held result. Output is stored whenever the DBO succeeds, even if
        /// its result is null.
        /// </summary>
        public override bool WaitUpdate()
        {
            bool retVal = MakeBusy();

            if (retVal)
            {
                Logger.LogInfo(string.Format("{0}.WaitUpdate() running.", GetType().Name));
                mv_brDbo.SetCaptureOutput(bc);
                mv_brDbo.SetControlLimits(mv_bControlLimits);
                try
                {
                    retVal = mv_brDbo.WaitUpdate();

                    if (retVal)
                    {
                        var brDboResult = mv_brDbo.GetResult();
                        if (brDboResult != null)
                        {
                            retVal = SetDboResult(brDboResult);
                        }
                        IStringList brDboOutput = mv_brDbo.GetOutput();
                        SetDboOutput(brDboOutput);
                    }
                }
                finally
                {
                    // Placed in finally so an exception from the DBO still leaves the model ready
                    // rather than busy.
                    MakeReady();
                }
            }
            else
            {
                Logger.LogInfo(string.Format("{0}.WaitUpdate: !!WARNING!! This is ignored because the model is busy", GetType().Name));
            }

            return retVal;
        }

        #endregion
    }
}

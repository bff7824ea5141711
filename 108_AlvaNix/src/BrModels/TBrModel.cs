/*
 * Abstract base for models that tracks a busy flag, a stopping flag, an asynchronous-update flag
 * and a change date. MakeBusy and MakeReady flip the busy flag under a lock on the instance and
 * report whether they changed it, so only one caller at a time can claim the model. RequestUpdate
 * claims the model and then runs the subclass's WaitUpdate with the async flag set. Progress text
 * goes to the log at info level.
 */
using System;

using AlvaNix.Common;

namespace AlvaNix.BrModels
{
    public abstract class TBrModel : TBcInterfacedComponent, IBrModel
    {
        /// <summary>
        /// Static, so one value is shared by every model instance.
        /// </summary>
        public static bool EnableProgressNotification = true;

        /// <summary>
        /// Stays MinValue until SetChangeDate is called, and GetChangeDate reports that value until
        /// then.
        /// </summary>
        DateTime mv_dateChanged = DateTime.MinValue;
        /// <summary>
        /// Read and written only inside lock(this), in IsBusy, MakeBusy and MakeReady.
        /// </summary>
        Boolean mt_bBusy = false;
        /// <summary>
        /// Cleared each time MakeBusy claims the model; IsStopping reads it without the lock.
        /// </summary>
        bool mv_bStopping = false;
        bool mv_bAsyncUpdate = false;

        /// <summary>
        /// Set through SetCaptureOutput; subclasses read the protected field directly.
        /// </summary>
        protected bool bc; // boolean capture flag

        protected TBrModel(TComponent owner)
            : base(owner)
        {
        }

        public DateTime GetChangeDate()
        {
            return mv_dateChanged;
        }

        public TBrModelEvent GetOnModelBusy()
        {
            throw new NotImplementedException();
        }

        public TBrModelEvent GetOnModelChanged()
        {
            throw new NotImplementedException();
        }

        public TBrModelEvent GetOnModelDisabled()
        {
            throw new NotImplementedException();
        }

        public TBrModelErrorEvent GetOnModelError()
        {
            throw new NotImplementedException();
        }

        public TBrModelProgressEvent GetOnModelProgress()
        {
            throw new NotImplementedException();
        }

        public TBrModelEvent GetOnModelReady()
        {
            throw new NotImplementedException();
        }

        public TBrModelEvent GetOnModelStopping()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// By default accessibility equals validity; subclasses can override this method or
        /// IsValid.
        /// </summary>
        public virtual bool IsAccessible()
        {
            return IsValid();
        }

        /// <summary>
        /// Takes the same lock as MakeBusy and MakeReady, so the read is ordered with claims and
        /// releases made on other threads.
        /// </summary>
        public bool IsBusy()
        {
            Boolean bBusy = true;
            lock (this)
            {
                bBusy = mt_bBusy;
            }
            return bBusy;
        }

        public bool IsChanged(DateTime dateSince)
        {
            throw new NotImplementedException();
        }

        public bool IsDisabled()
        {
            throw new NotImplementedException();
        }

        public bool IsEnabled()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only the negation of IsBusy, so the answer can change right after it returns; use
        /// MakeBusy to claim the model atomically.
        /// </summary>
        public bool IsReady()
        {
            return !IsBusy();
        }

        public bool IsStopping()
        {
            return mv_bStopping;
        }

        /// <summary>
        /// Subclasses perform the actual update here; RequestUpdate calls it only after a
        /// successful MakeBusy.
        /// </summary>
        public abstract bool WaitUpdate();

        public virtual bool IsValid()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Test-and-set: returns true only for the caller that moves the model from ready to busy,
        /// and also clears the stopping flag for the new run. A call made while the model is busy
        /// returns false and changes nothing.
        /// </summary>
        public virtual bool MakeBusy()
        {
            Boolean bIsReady = false;
            lock (this)
            {
                bIsReady = !mt_bBusy;
                if (bIsReady)
                {
                    mt_bBusy = true;
                    mv_bStopping = false;
                }
            }
            return bIsReady;
        }

        /// <summary>
        /// Inverse of MakeBusy: returns true only if the model was busy and is now released, and
        /// false when it was already ready.
        /// </summary>
        public virtual bool MakeReady()
        {
            Boolean bIsReady = false;
            lock (this)
            {
                bIsReady = mt_bBusy;
                if (bIsReady)
                {
                    mt_bBusy = false;
                }
            }
            return bIsReady;
        }

        public void RequestDisable()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Does nothing when another caller already holds the model busy. The async flag is true
        /// only while WaitUpdate runs, and the busy flag stays set after WaitUpdate returns until
        /// MakeReady is called.
        /// </summary>
        public virtual void RequestUpdate()
        {
            if (MakeBusy())
            {
                mv_bAsyncUpdate = true;
                WaitUpdate();
                mv_bAsyncUpdate = false;
            }
        }

        /// <summary>
        /// Writes the progress text to the log at info level; no other notification happens here.
        /// </summary>
        public void SynchronizeProgress(string strProgress)
        {
            Logger.LogInfo(strProgress);
        }


        #region IBrModel implementation
        public void SetCaptureOutput(bool capture)
        {
            this.bc = capture;
        }
        #endregion

        /// <summary>
        /// Lets subclasses set the flag outside RequestUpdate; RequestUpdate overwrites it around
        /// its own WaitUpdate call.
        /// </summary>
        protected void SetAsyncUpdate(bool bAsync)
        {
            mv_bAsyncUpdate = bAsync;
        }

        /// <summary>
        /// GetChangeDate returns the stored value as is; no lock guards it.
        /// </summary>
        protected void SetChangeDate(DateTime dateChanged)
        {
            mv_dateChanged = dateChanged;
        }
    }
}

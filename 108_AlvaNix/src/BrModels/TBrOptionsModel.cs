/*
 * Model for option settings whose reads fall back in steps: first the data object's result, then
 * the model's writable data, and finally the result of Copy() on the global options, which is
 * stored as writable data for later reads. RequestUpdate stores the current options as writable
 * data before running the base update.
 */
using System;

using AlvaNix.BrDbo;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.BrUtils;

namespace AlvaNix.BrModels
{
    public class TBrOptionsModel : TBrStoppableModel
    {
        TBrOptionsData _optionsData = new TBrOptionsData();

        public TBrOptionsModel(AlvaNix.Common.TComponent owner)
            : base(owner)
        {
        }

        public IBrOptionsData GetOptionsData()
        {
            IBrOptionsData dataResult = (GetDboResult() as IBrOptionsData);
            if (dataResult == null)
            {
                dataResult = GetWritableData() as IBrOptionsData;
                if (dataResult == null)
                {
                    // After this call stores the object as writable data, later calls return that
                    // stored object at the previous step and do not read the globals again.
                    var optionsData = BrGlobalVariables.GetOptionsData().Copy() as IBrOptionsData;
                    SetWritableData(optionsData);
                    dataResult = GetWritableData() as IBrOptionsData;
                }
            }
            return dataResult;
        }

        protected override IBrDbo CreateDbo()
        {
            return new TBrOptionsDbo();
        }

        protected override bool SetDboResult(IBrReadableData data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Stores GetOptionsData's result as writable data only when IsValid holds; the base update
        /// runs in either case.
        /// </summary>
        public override void RequestUpdate()
        {
            if (this.IsValid())
            {
                this.SetWritableData(this.GetOptionsData());
            }
            base.RequestUpdate();
        }

        public override bool WaitUpdate()
        {
            throw new NotSupportedException();
        }
    }
}

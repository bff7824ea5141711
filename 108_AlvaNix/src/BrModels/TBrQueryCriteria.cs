/*
 * Holds one scalar query criteria object: SetCriteria stores whatever the argument's Copy()
 * returns, and GetCriteria hands that stored object back as is. Visible is always true.
 */
using AlvaNix.BrBlMgr;
using AlvaNix.BrData;
using AlvaNix.Common;

namespace AlvaNix.BrModels
{
    public class TBrQueryCriteria
    {
        #region Fields
        private IBrScalarQueryCriteriaData _criteria { get; set; }
        #endregion

        #region Properties
        public bool Visible { get { return true; } }
        #endregion

        public void SetCriteria(IBrScalarQueryCriteriaData value)
        {
            this._criteria = value.Copy();
        }

        public IBrScalarQueryCriteriaData GetCriteria()
        {
            // Returns null until SetCriteria has been called.
            return this._criteria;
        }
    }
}

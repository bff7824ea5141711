/*
 * Holds one report attribute value together with a dirty flag. The flag is set when a different
 * value is stored through SetAttributeValue or Value, and it is reset only by ClearDirty.
 */
using System;
using System.Runtime.CompilerServices;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
    public class TBrCustomReportAttributeItem : IBrCustomReportAttributeItem
    {
        #region Values
        private Object _attributeValue;
        #endregion

        #region Constructor
        public TBrCustomReportAttributeItem(Object value)
        {
            // A value given at construction counts as clean.
            this.IsDirty = false;
            this._attributeValue = value;
        }
        #endregion

        public bool IsDirty { get; private set; }

        #region Methods
        public void ClearDirty()
        {
            this.IsDirty = false;
        } //ClearDirty
    
        public Object GetAttributeValue()
        {
            return this._attributeValue;
        } //GetAttributeValue

        public TResult GetAttributeValue<TResult>()
        {
            return this._attributeValue.ConvertValue<Object, TResult>();
        } //GetAttributeValue

        public void SetAttributeValue(Object value)
        {
            // Object != compares references, so a new boxed 5 that replaces an old boxed 5 still
            // marks the item dirty.
            if (this._attributeValue != value)
            {
                this.IsDirty = true;
            } // if
            this._attributeValue = value;
        } //SetAttributeValue

        public Object Value
        {
            get
            {
                return this._attributeValue;
            }
            set
            {
                // Goes through SetAttributeValue so that assigning Value keeps the dirty tracking.
                this.SetAttributeValue(value);
            }
        } //Value
        #endregion
    } //TBrCustomReportAttributeItem
} //AlvaNix.BrData

/*
 * Maps report attributes to value items that each carry a dirty flag. SetAttributeValue and the
 * indexer setter create an item the first time an attribute is set and update it after that. Reads
 * of a missing attribute give a default or null instead of throwing. The dirty methods check
 * either one attribute or all of them, and ClearDirty resets the flags without removing any value.
 */
using System;
using System.Linq;
using AlvaNix.Common;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrData
{
    public class TBrCustomReportAttributeData : TBcHashMap<TBrCustomReportAttribute, TBrCustomReportAttributeItem>, IBrCustomReportAttributeData
    {
        public void ClearDirty()
        {
            // Resets every item's flag; the stored values stay as they are.
            foreach (var item in this._hashData.Values)
            {
                item.ClearDirty();
            } // foreach
        } //ClearDirty

        public void ClearDirty(TBrCustomReportAttribute attribute)
        {
            // An attribute with no item is ignored rather than treated as an error.
            if (this._hashData.TryGetValue(attribute, out var item))
            {
                item.ClearDirty();
            } // if
        } //ClearDirty

        public bool IsDirty()
        {
            // True as soon as any single item is dirty; an empty map gives false.
            return this._hashData.Values.Any(item => item.IsDirty);
        } //IsDirty

        public bool IsDirty(TBrCustomReportAttribute attribute)
        {
            var result = false;
            if (this._hashData.TryGetValue(attribute, out var item))
            {
                result = item.IsDirty;
            } // if
            return result;
        } //IsDirty

        public TResult GetAttributeValue<TResult>(TBrCustomReportAttribute attribute)
        {
            // A missing attribute returns default(TResult), e.g. 0 for int, so an absent attribute
            // and a stored zero look the same to the caller.
            var result = default(TResult);
            if (this._hashData.TryGetValue(attribute, out var item))
            {
                result = item.GetAttributeValue<TResult>();
            } // if
            return result;
        } //GetAttributeValue

        public void SetAttributeValue(TBrCustomReportAttribute attribute, Object value)
        {
            if (!this._hashData.TryGetValue(attribute, out var item))
            {
                // A new item starts clean, so the first value stored for an attribute never makes
                // the map dirty; only a later different value does.
                item = new TBrCustomReportAttributeItem(value);
                this._hashData.Add(attribute, item);
            }
            else
            {
                item.SetAttributeValue(value);
            } // else
        } //SetAttributeValue

        public Object this[TBrCustomReportAttribute attribute]
        {
            get
            {
                // A missing attribute reads as null. The setter below follows the same
                // create-or-update rule as SetAttributeValue.
                Object result = null;
                if (this._hashData.TryGetValue(attribute, out var item))
                {
                    result = item.GetAttributeValue();
                } //if
                return result;
            }
            set
            {
                if (!this._hashData.TryGetValue(attribute, out var item))
                {
                    item = new TBrCustomReportAttributeItem(value);
                    this._hashData.Add(attribute, item);
                } // if
                else
                {
                    item.SetAttributeValue(value);
                } // else
            }
        } //TBrCustomReportAttribute
    } //TBrCustomReportAttributeData
} // AlvaNix.BrData

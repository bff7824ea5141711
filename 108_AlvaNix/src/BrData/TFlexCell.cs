using AlvaNix.Common;
using System;

namespace AlvaNix.BrData
{
    /// <summary>
    /// Base for one grid cell; ties in sorting fall back to DefaultSortIndex so equal cells keep
    /// their original order.
    /// </summary>
    public abstract class TFlexCell : IComparable<TFlexCell>
    {
        #region abstract methods

        // Get the value of this cell as a different type
        public abstract Nullable<TValue> GetNullableValue<TValue>()
            where TValue : struct;

        // Convert to a string for display
        public abstract override string ToString();

        // the cell-specific compare method
        protected abstract int CompareCellTo(TFlexCell cell2);

        #endregion

        #region constructors

        public TFlexCell()
        {
            DefaultSortIndex = 0;
            PrimarySortIndex = 0;
        }

        #endregion

        #region properties

        // Default sort order
        public int DefaultSortIndex { get; set; }

        // After sorting, this is the current sort order
        public int PrimarySortIndex { get; set; }

        // Is this cell null?  Used by the overriding from derived types
        public virtual bool IsNull { get { return false; } }

        #endregion

        #region methods

        // Get the value with a caller-specified default
        public TValue GetValue<TValue>(TValue defaultValue)
            where TValue : struct
        {
            // A missing or unconvertible value both give the caller's default.
            Nullable<TValue> nullValue = GetNullableValue<TValue>();
            if (nullValue.HasValue == false)
            {
                return defaultValue;
            }
            return nullValue.Value;
        }

        // Compare to another instance

        public int CompareTo(TFlexCell cell2)
        {
            // The cell compare casts the other cell to its own type, so only cells of the same
            // kind may be compared.
            int cellDiff = this.CompareCellTo(cell2);
            if (cellDiff == 0)
            {
                // E.g. two equal cells at indexes 2 and 5 give -3, so the earlier one sorts first.
                cellDiff = DefaultSortIndex - cell2.DefaultSortIndex;
            }
            return cellDiff;
        }

        public static int Compare(TFlexCell cell1, TFlexCell cell2)
        {
            return cell1.CompareTo(cell2);
        }

        #endregion
    }


    /// <summary>
    /// Specialization of TFlexCell for numeric, categorical and date values
    /// </summary>
    /// <typeparam name="TStoredValue"></typeparam>
    public class TFlexValueCell<TStoredValue> : TFlexCell
        where TStoredValue : struct, IComparable
    {
        #region constructors

        /// <summary>
        /// A null value makes an empty cell whose IsNull is true.
        /// </summary>
        public TFlexValueCell(Nullable<TStoredValue> value)
        {
            StoredValue = value;
        }

        #endregion

        #region properties

        // The stored value
        public Nullable<TStoredValue> StoredValue { get; private set; }

        // Is this cell empty?
        public override bool IsNull { get { return (StoredValue.HasValue == false); } }

        #endregion

        #region methods

        // Convert to a string for display
        public override string ToString()
        {
            if (this.StoredValue.HasValue == false)
            {
                // Empty cells give null, not an empty string; column traits show their null label
                // instead.
                return null;
            }
            return this.StoredValue.Value.ToString();
        }

        // Get the value of this cell as a different type
        public override Nullable<TValue> GetNullableValue<TValue>()
        {
            Nullable<TValue> typedValue = null;
            if (this.StoredValue.HasValue == true)
            {
                TValue convertedValue;
                // A failed conversion yields null rather than throwing, so totals treat such cells
                // as zero.
                if (Extensions.TryConvertValue(this.StoredValue.Value, out convertedValue) == true)
                {
                    typedValue = convertedValue;
                }
            }
            return typedValue;
        }

        // the cell-specific compare method
        protected override int CompareCellTo(TFlexCell item2)
        {
            TFlexValueCell<TStoredValue> value2 = (TFlexValueCell<TStoredValue>)item2;
            return Extensions.CompareTo(this.StoredValue, value2.StoredValue);
        }

        #endregion
    }


    /// <summary>
    /// Specialization of TFlexCell for string cells
    /// </summary>
    public class TFlexStringCell : TFlexCell
    {
        #region constructors

        public TFlexStringCell(string strValue)
        {
            // Empty text is stored as null, so "" and null cells both count as null and sort
            // together.
            StoredValue = string.IsNullOrEmpty(strValue) == true ? null : strValue;
        }

        #endregion

        #region properties

        // the string value stored in the cell
        public string StoredValue { get; private set; }

        // Is the stored value null?
        public override bool IsNull { get { return (StoredValue == null); } }

        #endregion

        #region methods

        // Get this cell's value as a different type
        public override Nullable<TValue> GetNullableValue<TValue>()
        {
            Nullable<TValue> typedValue = null;
            if ((StoredValue != null) &&
                (Extensions.TryConvertValue(StoredValue, out TValue convertedValue) == true))
            {
                typedValue = convertedValue;
            }
            return typedValue;
        }

        // the unaltered string value of this cell

        public override string ToString()
        {
            return StoredValue;
        }

        // the cell-specific compare method
        protected override int CompareCellTo(TFlexCell item2)
        {
            TFlexStringCell stringCell2 = (TFlexStringCell)item2;
            string thisValue = null;
            if (this.StoredValue != null)
            {
                // Leading and trailing spaces are ignored and the compare is case-insensitive, so
                // " abc" equals "ABC".
                thisValue = this.StoredValue.Trim();
            }
            string otherValue = null;
            if (stringCell2.StoredValue != null)
            {
                otherValue = stringCell2.StoredValue.Trim();
            }
            return string.Compare(thisValue, otherValue, true);
        }

        #endregion

    }
}

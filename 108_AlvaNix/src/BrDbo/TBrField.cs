/*
 * Wraps one column value of a record and exposes typed reads of it through the conversion
 * extensions in AlvaNix.Common. Each nullable reader passes its default straight to the
 * conversion; each non-nullable reader passes a non-null default and takes .Value, which throws
 * InvalidOperationException if the conversion still returns null.
 */
using AlvaNix.Common;
using System;

namespace AlvaNix.BrDbo
{
	public class TBrField : IBrField
	{
		private TBrRecord _record;
		private IBrFieldDefinition _fieldDef;
		private object _value;

		public TBrField(TBrRecord record, IBrFieldDefinition fieldDef, object value)
		{
			_record = record;
			_fieldDef = fieldDef;
			_value = value;
		}

		public string AsString(string defaultValue = null)
		{
			return this._value.ToStringValue(defaultValue);
		}

		public double? AsNullableFloat(double? defaultValue = default(double?))
		{
			return this._value.ToNullableFloat(defaultValue);
		}

		public double AsFloat(double defaultValue = 0.0)
		{
			return this._value.ToNullableFloat(defaultValue).Value;
		}

		public int? AsNullableInteger(int? defaultValue = default(int?))
		{
			return this._value.ToNullableInteger(defaultValue);
		}

		public int AsInteger(int defaultValue = 0)
		{
			return this._value.ToNullableInteger(defaultValue).Value;
		}

		public long? AsNullableLargeInteger(long? defaultValue = default(long?))
		{
			return _value.ToNullableLargeInteger(defaultValue);
		}

		public long AsLargeInteger(long defaultValue = 0)
		{
			return _value.ToNullableLargeInteger(defaultValue).Value;
		}

		public bool? AsNullableBoolean(bool? defaultValue = default(bool?))
		{
			return this._value.ToBoolean(defaultValue);
		}

		public bool AsBoolean(bool defaultValue = false)
		{
			return this._value.ToBoolean(defaultValue).Value;
		}

		public DateTime? AsNullableDateTime(DateTime? defaultValue = default(DateTime?))
		{
			return this._value.ToDateTime(defaultValue);
		}

		public DateTime AsDateTime(DateTime defaultValue = default(DateTime))
		{
			return this._value.ToDateTime(defaultValue).Value;
		}

		/// <summary>
		/// The out argument is always assigned by TryConvertValue, even when it fails, so result is
		/// reset afterwards and a failed conversion yields defaultValue.
		/// </summary>
		public TResult GetValue<TResult>(TResult defaultValue = default(TResult))
		{
			var result = defaultValue;
			if (!this._value.TryConvertValue(out result))
				result = defaultValue;
			
			return result;
		}

        public bool IsNull
        {
            get
            {
                // True only when the stored object is a null reference.
                return this._value == null;
            }
        }
    }
}

/*
 * Holds one row copied out of an IDataRecord and finds its fields by name through an owner that
 * keeps the column definitions shared by every record it creates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;

namespace AlvaNix.BrDbo
{
	public class TBrRecord : IBrRecord
	{
		public interface IOwner
		{
			IBrFieldDefinition FieldDefByName(string fieldName);
			int GetFieldCount();
			IReadOnlyList<IBrFieldDefinition> GetFieldDefinitions();
			IReadOnlyList<IBrField> GetFields();
		}

		private IOwner _owner;
		private List<IBrField> _fields;

		public TBrRecord(IOwner owner, IDataRecord record)
		{
			_owner = owner;
			var values = new object[record.FieldCount];
			record.GetValues(values);
			// Zip pairs definitions and values by position and stops at the shorter sequence, so
			// the field list is in column order.
			_fields = _owner.GetFieldDefinitions().Zip(values, (fieldDef, value) => (IBrField)new TBrField(this, fieldDef, value)).ToList();
		}

		public bool HasFieldByName(string fieldName)
		{
			return _owner.FieldDefByName(fieldName) != null;
		}

		public IBrField FieldByName(string fieldName)
		{
			IBrField result = null;
			var fieldDef = _owner.FieldDefByName(fieldName);
			if (fieldDef != null) 
			{
				// The definition's Id is its column ordinal, which indexes the list built in the
				// constructor; an unknown name gives null.
				result = _fields[fieldDef.Id];
			}
			return result;
		}

		public int GetFieldCount()
		{
			return _owner.GetFieldCount();
		}

		public IReadOnlyList<IBrFieldDefinition> GetFieldDefinitions()
		{
			return _owner.GetFieldDefinitions();
		}

		public IReadOnlyList<IBrField> GetFields()
		{
			return _fields;
		}
	}

}

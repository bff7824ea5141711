/*
 * Declares the interfaces for reading query results. IBrQuery combines a cursor (EOF, Next, Close,
 * State) with execution methods that either take a TSQLPackage argument or run without one. Rows
 * are read field by field through IBrField, whose typed getters each accept a default value.
 * Results can also be pulled as IBrRecord sequences, a DataTable or a scalar. IBrQuery is
 * IDisposable, so whoever obtains one is responsible for disposing it.
 */
using System;
using AlvaNix.BrDbo;
using AlvaNix.Common;
using AlvaNix.NsCommon;
using AlvaNix.NsData;
#pragma warning disable CS1591

namespace AlvaNix.BrDbo
{
	public interface IBrCustomDataSet
	{
		bool EOF { get; }
		IBrField FieldByName (string fieldName);
		int GetFieldCount ();
		System.Collections.Generic.IReadOnlyList<IBrFieldDefinition> GetFieldDefinitions ();
		System.Collections.Generic.IReadOnlyList<IBrField> GetFields ();
		bool Next ();
		bool Close ();
		TDataSetState State { get; }
	}

	public interface IBrField
	{
		/// <summary>
		/// Every getter takes a defaultValue parameter: when omitted, it is null for the nullable
		/// getters and 0, false or default(DateTime) for the others.
		/// </summary>
		string AsString (string defaultValue = null);
		double? AsNullableFloat (double? defaultValue = null);
		double AsFloat (double defaultValue = 0d);
		int? AsNullableInteger (int? defaultValue = null);
		int AsInteger (int defaultValue = 0);
		long? AsNullableLargeInteger (long? defaultValue = null);
		long AsLargeInteger (long defaultValue = 0L);
		bool? AsNullableBoolean (bool? defaultValue = null);
		bool AsBoolean (bool defaultValue = false);
		DateTime? AsNullableDateTime (DateTime? defaultValue = null);
		DateTime AsDateTime (DateTime defaultValue = default(DateTime));
		TResult GetValue<TResult> (TResult defaultValue = default(TResult));
		bool IsNull { get; }
	}

	public interface IBrFieldDefinition
	{
		string Name { get; }
		int Id { get; }
		Type Type { get; }
	}

	public interface IBrRecord
	{
		IBrField FieldByName (string fieldName);
		int GetFieldCount ();
		System.Collections.Generic.IReadOnlyList<IBrFieldDefinition> GetFieldDefinitions ();
		System.Collections.Generic.IReadOnlyList<IBrField> GetFields ();
	}

	public interface IBrQuery : IBrCustomDataSet, IDisposable
	{
		TSQLPackage SQLPackage { get; set; }
		string SQL { get; set; }
		/// <summary>
		/// useTransaction is a nullable flag defaulting to null, which leaves the choice to the
		/// implementer when the caller does not pass it.
		/// </summary>
		void ExecuteNonQuery (TSQLPackage sqlPackage, bool? useTransaction = null);
		void ExecuteNonQuery (bool? useTransaction = null);
		void Execute (TSQLPackage sqlPackage, bool? useTransaction = null);
		void Execute (bool? useTransaction = null);
		bool NextResult (bool? useTransaction = null);
		TValue ExecuteAsScalar<TValue> (bool? useTransaction = null);
		System.Data.DataTable ExecuteAsDataTable (string tableName = null, bool? useTransaction = null);
		System.Collections.Generic.IEnumerable<IBrRecord> ExecuteAsRecords (bool? useTransaction = null);
	}

	/// <summary>
	/// The enum is backed by byte, so its 13 states take the values 0 to 12, with dsInactive as the
	/// default.
	/// </summary>
	public enum TDataSetState : byte
	{
		dsInactive,
		dsBrowse,
		dsEdit,
		dsInsert,
		dsSetKey,
		dsCalcFields,
		dsFilter,
		dsNewValue,
		dsOldValue,
		dsCurValue,
		dsBlockRead,
		dsInternalCalc,
		dsOpening
	}
}

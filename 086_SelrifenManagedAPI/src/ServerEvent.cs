/*
 * Maps one row of main.serverevent to an object for DbLinq, with the same columns as a backup
 * event but no job key or association, so a server event belongs to no job. Each property reads
 * and writes the private field named as its Storage. Setters store a value only when it differs
 * and raise no notice. Equality and hashing use just the event date and message text.
 */
using System;
using System.Data;
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
namespace Selrifen.ManagedAPI
{
	#region Component Designer generated code

	[Table(Name="main.serverevent")]
	public class ServerEvent
	{
		public override bool Equals(object obj)
		{
			ServerEvent b = obj as ServerEvent;

			if (b == null)
				return false;

			// Two events with the same date and text are equal even when their comment, error
			// counts or ordinal differ. This matters once they are placed in hash sets or used as
			// dictionary keys, where such events collapse into one entry.
			return (EventDate == b.EventDate) && (MessageText == b.MessageText);
		}

		public override int GetHashCode()
		{
			// Example: EventDate 7 with MessageText null hashes as 7 XOR the empty string's hash,
			// and a null EventDate contributes 0.
			return EventDate.GetHashCode()^(MessageText??"").GetHashCode();
		}

		private string _comment;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_comment", Name="comment", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string Comment
		{
			get
			{
				return this._comment;
			}
			set
			{
				if ((this._comment != value))
				{
					this._comment = value;
				}
			}
		}

		private System.Nullable<long> _errorCount;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_errorCount", Name="errorcount", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> ErrorCount
		{
			get
			{
				return this._errorCount;
			}
			set
			{
				if ((this._errorCount != value))
				{
					this._errorCount = value;
				}
			}
		}

		private System.Nullable<long> _errorSet;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_errorSet", Name="errorset", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> ErrorSet
		{
			get
			{
				return this._errorSet;
			}
			set
			{
				if ((this._errorSet != value))
				{
					this._errorSet = value;
				}
			}
		}

		private System.Nullable<long> _eventDate;

		/// <summary>
		/// AutoSync.Never: the date is not reread from the database after an insert or update, so
		/// the object keeps whatever number was last assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventDate", Name="eventdate", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> EventDate
		{
			get
			{
				return this._eventDate;
			}
			set
			{
				if ((this._eventDate != value))
				{
					this._eventDate = value;
				}
			}
		}

		private string _messageText;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_messageText", Name="messagetext", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string MessageText
		{
			get
			{
				return this._messageText;
			}
			set
			{
				if ((this._messageText != value))
				{
					this._messageText = value;
				}
			}
		}

		private System.Nullable<long> _ordinal;

		/// <summary>
		/// Ordinal is only a nullable integer column here; nothing in this class sets it or orders
		/// events by it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ordinal", Name="ordinal", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> Ordinal
		{
			get
			{
				return this._ordinal;
			}
			set
			{
				if ((this._ordinal != value))
				{
					this._ordinal = value;
				}
			}
		}

		private string _proprietaryErrorCode;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_proprietaryErrorCode", Name="proprietaryerrorcode", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ProprietaryErrorCode
		{
			get
			{
				return this._proprietaryErrorCode;
			}
			set
			{
				if ((this._proprietaryErrorCode != value))
				{
					this._proprietaryErrorCode = value;
				}
			}
		}
	}
	#endregion
}

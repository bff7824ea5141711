/*
 * Maps one row of the main.backupevent table to an object for DbLinq. Each column property reads
 * and writes the private field that its mapping names as Storage, and the BackupJob property keeps
 * three things in step: this event, its JobKey column and the job's BackupEvent collection.
 * Equality rests only on the event date and message text. Events from different jobs or with
 * different ordinals can therefore compare equal, and hashing follows the same two values.
 */
using System;
using System.Data;
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	#region Component Designer generated code

	[Table(Name="main.backupevent")]
	public class BackupEvent
	{
		/// <summary>
		/// Nullable == treats two missing dates as equal and a missing date as unequal to any
		/// present one. String == compares text by value, with null equal only to null.
		/// </summary>
		public override bool Equals(object obj)
		{
			BackupEvent b = obj as BackupEvent;

			if (b == null)
				return false;

			return (EventDate == b.EventDate) && (MessageText == b.MessageText);
		}

		public override int GetHashCode()
		{
			// A null message hashes as the empty string, while Equals treats null and empty as
			// different; this only adds collisions and still gives equal events equal hashes.
			// Example: EventDate 5 hashes to 5, which is XORed with the text's hash, and a null
			// EventDate hashes to 0.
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
				// Each setter only stores a differing value and raises no change notice, so edits
				// are not tracked from here.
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
		/// AutoSync.Never means the value is not reread from the database after an insert or
		/// update, so the object keeps what was last assigned.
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

		/// <summary>
		/// Holds the foreign key matched against BackupJob.Key. Assigning JobKey directly neither
		/// loads nor changes the BackupJob reference, while assigning BackupJob rewrites this
		/// field.
		/// </summary>
		private string _jobKey;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobKey", Name="jobkey", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string JobKey
		{
			get
			{
				return this._jobKey;
			}
			set
			{
				if ((this._jobKey != value))
				{
					this._jobKey = value;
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

		private EntityRef<BackupJob> _backupJob;

		/// <summary>
		/// Setting the job detaches the event from the old job's collection, attaches it to the new
		/// one and copies the new job's Key into JobKey. Assigning the job already held does
		/// nothing.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_backupJob", OtherKey="Key", ThisKey="JobKey", Name="BackupJob_BackupEvent", IsForeignKey=true)]
		[System.Diagnostics.DebuggerNonUserCode]
		public BackupJob BackupJob
		{
			get
			{
				return this._backupJob.Entity;
			}
			set
			{
				if ((this._backupJob.Entity != value))
				{
					if ((this._backupJob.Entity != null))
					{
						BackupJob previousBackupJob = this._backupJob.Entity;
						// The reference is cleared before the old job's collection drops this
						// event, so any code run during that removal already sees the event as
						// detached.
						this._backupJob.Entity = null;
						previousBackupJob.BackupEvent.Remove(this);
					}
					this._backupJob.Entity = value;
					if ((value != null))
					{
						value.BackupEvent.Add(this);
						this._jobKey = value.Key;
					}
					else
					{
						// Clearing the job also clears the foreign key, leaving JobKey null.
						this._jobKey = default(string);
					}
				}
			}
		}
	}
	#endregion
}

/*
 * Maps one row of main.backupjobextension, a column-name and column-value pair tied to a backup
 * job by JobKey, for DbLinq. Equality and hashing use only the name and value, so the same pair
 * under two jobs compares equal. The BackupJob property moves the row between jobs'
 * BackupJobExtension collections and keeps JobKey equal to the attached job's Key.
 */
using System.Data;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Diagnostics;
using DbLinq.Data.Linq;

namespace Selrifen.ManagedAPI
{
	#region Component Designer generated code

	[Table(Name="main.backupjobextension")]
	public class BackupJobExtension
	{
		public override bool Equals(object obj)
		{
			BackupJobExtension b = obj as BackupJobExtension;

			if (b == null)
				return false;

			return (ColumnName == b.ColumnName) && (ColumnValue == b.ColumnValue);
		}

		public override int GetHashCode()
		{
			// Null parts hash like the empty string, and because XOR is symmetric, a name "a" with
			// value "b" hashes the same as name "b" with value "a".
			return (ColumnName??"").GetHashCode()^(ColumnValue??"").GetHashCode();
		}

		private string _jobKey;

		private string _columnName;

		private string _columnValue;

		private EntityRef<BackupJob> _backupJob;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_columnName", Name="columnName", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ColumnName
		{
			get
			{
				return this._columnName;
			}
			set
			{
				if ((this._columnName != value))
				{
					this._columnName = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_columnValue", Name="columnValue", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ColumnValue
		{
			get
			{
				return this._columnValue;
			}
			set
			{
				if ((this._columnValue != value))
				{
					this._columnValue = value;
				}
			}
		}

		/// <summary>
		/// Writing JobKey directly leaves the BackupJob reference unchanged.
		/// </summary>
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


		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_backupJob", OtherKey="Key", ThisKey="JobKey", Name="BackupJob_BackupJobExtension", IsForeignKey=true)]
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
					// On the first assignment there is no previous job, so the null-conditional
					// call skips removal instead of failing.
					BackupJob previousBackupJob = this._backupJob.Entity;
					this._backupJob.Entity = null;
					previousBackupJob?.BackupJobExtension.Remove(this);
					this._backupJob.Entity = value;
					if ((value != null))
					{
						value.BackupJobExtension.Add(this);
						this._jobKey = value.Key;
					}
					else
					{
						// Detaching the row from its job also nulls its foreign key.
						this._jobKey = default(string);
					}
				}
			}
		}
	}
	#endregion
}

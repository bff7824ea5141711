/*
 * Maps rows of the main.mediaoperation table for LINQ to SQL. Each column is a private field
 * behind a property whose Column attribute gives the column name and, through Storage, the field
 * that LINQ to SQL writes directly when materializing a row. Integer columns become
 * Nullable<long>, so a NULL column arrives as null rather than 0. No setter alters its value.
 */
using System;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
	[Table(Name="main.mediaoperation")]
	public class MediaOperation
	{
		
		/// <summary>
		/// Byte count as a 64-bit integer, so large transfer sizes fit without overflow. It is null
		/// when the column is NULL.
		/// </summary>
		private Nullable<long> _byteCount;
		
		private string _deviceName;
		
		/// <summary>
		/// Integer duration, or null. Its unit is not defined by this class.
		/// </summary>
		private Nullable<long> _duration;
		
		/// <summary>
		/// Text key for the job. No association attribute links it to another mapped table.
		/// </summary>
		private string _jobKey;
		
		private string _libraryName;
		
		private string _mediaServerName;
		
		private string _operation;
		
		/// <summary>
		/// Raw integer start date, or null. No DateTime conversion happens here.
		/// </summary>
		private Nullable<long> _startDate;
		
		private string _volumeName;
		
		public MediaOperation()
		{
		}
		
		[Column(Storage="_byteCount", Name="bytecount", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> ByteCount
		{
			get
			{
				return this._byteCount;
			}
			set
			{
				if ((this._byteCount != value))
				{
					this._byteCount = value;
				}
			}
		}
		
		/// <summary>
		/// Storage names the camelCase field and Name names the lowercase column. Renaming the
		/// field without updating Storage breaks the mapping, which finds the field by name at
		/// runtime.
		/// </summary>
		[Column(Storage="_deviceName", Name="devicename", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string DeviceName
		{
			get
			{
				return this._deviceName;
			}
			set
			{
				if ((this._deviceName != value))
				{
					this._deviceName = value;
				}
			}
		}
		
		[Column(Storage="_duration", Name="duration", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> Duration
		{
			get
			{
				return this._duration;
			}
			set
			{
				if ((this._duration != value))
				{
					this._duration = value;
				}
			}
		}
		
		[Column(Storage="_jobKey", Name="jobkey", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
		
		[Column(Storage="_libraryName", Name="libraryname", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string LibraryName
		{
			get
			{
				return this._libraryName;
			}
			set
			{
				if ((this._libraryName != value))
				{
					this._libraryName = value;
				}
			}
		}
		
		[Column(Storage="_mediaServerName", Name="mediaservername", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string MediaServerName
		{
			get
			{
				return this._mediaServerName;
			}
			set
			{
				if ((this._mediaServerName != value))
				{
					this._mediaServerName = value;
				}
			}
		}
		
		[Column(Storage="_operation", Name="operation", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Operation
		{
			get
			{
				return this._operation;
			}
			set
			{
				if ((this._operation != value))
				{
					this._operation = value;
				}
			}
		}
		
		[Column(Storage="_startDate", Name="startdate", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> StartDate
		{
			get
			{
				return this._startDate;
			}
			set
			{
				if ((this._startDate != value))
				{
					this._startDate = value;
				}
			}
		}
		
		[Column(Storage="_volumeName", Name="volumename", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string VolumeName
		{
			get
			{
				return this._volumeName;
			}
			set
			{
				if ((this._volumeName != value))
				{
					this._volumeName = value;
				}
			}
		}
	}
}

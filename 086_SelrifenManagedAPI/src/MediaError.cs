/*
 * Maps rows of the main.media_error table for LINQ to SQL. Each column is a private field exposed
 * through a property whose Column attribute names the column and, through Storage, the field that
 * LINQ to SQL fills directly when loading. Integer columns become Nullable<long>, so NULL arrives
 * as null. No setter transforms its value.
 */
using System;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
	[Table(Name="main.media_error")]
	public class MediaError
	{
		
		private string _comment;
		
		/// <summary>
		/// Raw integer from the date column, or null. No conversion to DateTime is done here.
		/// </summary>
		private Nullable<long> _date;
		
		private string _deviceName;
		
		/// <summary>
		/// The error code is text, not a number, so codes compare and sort as strings.
		/// </summary>
		private string _errorCode;
		
		private string _errorMessage;
		
		/// <summary>
		/// Integer column held as Nullable&lt;long&gt;. The class gives its values no meaning.
		/// </summary>
		private Nullable<long> _errorType;
		
		private string _libraryName;
		
		private string _mediaServerName;
		
		private string _volumeName;
		
		public MediaError()
		{
		}
		
		[Column(Storage="_comment", Name="comment", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
		
		[Column(Storage="_date", Name="date", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> Date
		{
			get
			{
				return this._date;
			}
			set
			{
				if ((this._date != value))
				{
					this._date = value;
				}
			}
		}
		
		/// <summary>
		/// The field is camelCase but the column is lowercase "devicename". Storage must match the
		/// field name exactly and Name must match the column, so renaming either side means editing
		/// this attribute too.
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
		
		[Column(Storage="_errorCode", Name="errorcode", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ErrorCode
		{
			get
			{
				return this._errorCode;
			}
			set
			{
				if ((this._errorCode != value))
				{
					this._errorCode = value;
				}
			}
		}
		
		[Column(Storage="_errorMessage", Name="errormessage", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ErrorMessage
		{
			get
			{
				return this._errorMessage;
			}
			set
			{
				if ((this._errorMessage != value))
				{
					this._errorMessage = value;
				}
			}
		}
		
		[Column(Storage="_errorType", Name="errortype", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> ErrorType
		{
			get
			{
				return this._errorType;
			}
			set
			{
				// The setter only skips storing an equal value. It raises no change notification,
				// because the class implements no interface for that.
				if ((this._errorType != value))
				{
					this._errorType = value;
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

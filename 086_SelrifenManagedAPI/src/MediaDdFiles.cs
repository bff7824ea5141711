/*
 * Maps one row of the main.media_dd_files table onto a plain object through LINQ-to-SQL style
 * attributes that DbLinq reads. Each mapped property is backed by a private field named in its
 * ColumnAttribute Storage, so the mapper can fill fields directly while callers go through the
 * properties. Text columns map to string and integer columns to nullable long, so a database NULL
 * stays null instead of becoming zero. The class raises no change notifications and keeps no state
 * beyond its seven fields.
 */
using System;
using System.Data;
using System.Diagnostics;

using System.Data.Linq;
using DbLinq.Data.Linq;
using DbLinq.Vendor;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// The table name carries the main prefix, so every query built from this type addresses that
	/// qualified name; changing it here retargets all of them.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.media_dd_files")]
	public class MediaDdFiles
	{
		
		/// <summary>
		/// Field names are referenced by string in the Storage arguments below, and the compiler
		/// does not check those strings, so renaming a field without updating its attribute breaks
		/// that column's mapping.
		/// </summary>
		private string _mediaGroupName;
		
		private string _fileName;
		
		/// <summary>
		/// Integer columns use nullable long, so a missing value reads back as null and HasValue
		/// tells it apart from a real zero.
		/// </summary>
		private System.Nullable<long> _fileCreateDate;
		
		private System.Nullable<long> _byteCount;
		
		private System.Nullable<long> _byteCountDedup;
		
		private System.Nullable<long> _byteCountPrecompression;
		
		private System.Nullable<long> _byteCountMetadata;
		
		public override string ToString()
		{
			// Builds a one-line dump for logs and writes NULL for each missing value; for example
			// MediaGroupName g1, FileName null and ByteCount 42 give "MediaGroupName: g1,
			// FileName: NULL, ..., ByteCount: 42, ..." with a trailing space.
			return "MediaDdFiles - MediaGroupName: " + (this.MediaGroupName!=null?this.MediaGroupName:"NULL") + ", FileName: " + (this.FileName!=null?this.FileName:"NULL") + ", FileCreateDate: " + (this.FileCreateDate.HasValue? this.FileCreateDate.ToString():"NULL") + ", ByteCount: " + (this.ByteCount.HasValue? this.ByteCount.ToString():"NULL") + ", ByteCountDedup: " + (this.ByteCountDedup.HasValue? this.ByteCountDedup.ToString():"NULL") + ", ByteCountPrecompression: " + (this.ByteCountPrecompression.HasValue? this.ByteCountPrecompression.ToString():"NULL") + ", ByteCountMetadata: " + (this.ByteCountMetadata.HasValue? this.ByteCountMetadata.ToString():"NULL") + " ";
		}
		
		public MediaDdFiles()
		{
		}
		
		/// <summary>
		/// Name is the column name and DbType its SQL type, and the flags mark the column as
		/// neither key nor database-generated, so its value comes only from the row read or from
		/// the caller.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mediaGroupName", Name="mediagroupname", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string MediaGroupName
		{
			get
			{
				return this._mediaGroupName;
			}
			set
			{
				// String != compares contents, so assigning an equal string leaves the field
				// untouched.
				if ((this._mediaGroupName != value))
				{
					this._mediaGroupName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileName", Name="filename", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string FileName
		{
			get
			{
				return this._fileName;
			}
			set
			{
				if ((this._fileName != value))
				{
					this._fileName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileCreateDate", Name="filecreatedate", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> FileCreateDate
		{
			get
			{
				return this._fileCreateDate;
			}
			set
			{
				// The lifted != treats two nulls as equal and null versus any number as different,
				// so only a real change is written.
				if ((this._fileCreateDate != value))
				{
					this._fileCreateDate = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCount", Name="bytecount", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ByteCount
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCountDedup", Name="bytecountdedup", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ByteCountDedup
		{
			get
			{
				return this._byteCountDedup;
			}
			set
			{
				if ((this._byteCountDedup != value))
				{
					this._byteCountDedup = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCountPrecompression", Name="bytecountprecompression", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ByteCountPrecompression
		{
			get
			{
				return this._byteCountPrecompression;
			}
			set
			{
				if ((this._byteCountPrecompression != value))
				{
					this._byteCountPrecompression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCountMetadata", Name="bytecountmetadata", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ByteCountMetadata
		{
			get
			{
				return this._byteCountMetadata;
			}
			set
			{
				if ((this._byteCountMetadata != value))
				{
					this._byteCountMetadata = value;
				}
			}
		}
	}
}

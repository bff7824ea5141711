/*
 * Maps rows of main.tsm_policy_clientopts to objects through LINQ to SQL attributes. Six text
 * columns become strings, and the integer column seqnumber becomes a long?. Rows are loaded by
 * writing the fields named in Storage, and the setters store only values that differ from the
 * current ones. No column is marked as a primary key, so these rows are query results that
 * SubmitChanges won't write.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Diagnostics;


namespace Selrifen.ManagedAPI
{
	[Table(Name="main.tsm_policy_clientopts")]
	public class TsmPolicyClientOpts
	{
		private string _Force;
		private string _Obsolete;
		private string _OptionName;
		private string _OptionSetName;
		private string _OptionValue;
		/// <summary>
		/// The field name's casing must stay as written, since the Storage argument of the
		/// SeqNumber property refers to it by that exact string.
		/// </summary>
		private long? _SeqnUmber;
		private string _WhenObsolete;
		public TsmPolicyClientOpts()
		{
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Force", Name="force", DbType="text", AutoSync=AutoSync.Never)]
		public string Force
		{
			get { return _Force; }
			set
			{
				if ((_Force != value))
				{
					_Force = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Obsolete", Name="obsolete", DbType="text", AutoSync=AutoSync.Never)]
		public string Obsolete
		{
			get { return _Obsolete; }
			set
			{
				if ((_Obsolete != value))
				{
					_Obsolete = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_OptionName", Name="option_name", DbType="text", AutoSync=AutoSync.Never)]
		public string OptionName
		{
			get { return _OptionName; }
			set
			{
				if ((_OptionName != value))
				{
					_OptionName = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_OptionSetName", Name="optionset_name", DbType="text", AutoSync=AutoSync.Never)]
		public string OptionSetName
		{
			get { return _OptionSetName; }
			set
			{
				if ((_OptionSetName != value))
				{
					_OptionSetName = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_OptionValue", Name="option_value", DbType="text", AutoSync=AutoSync.Never)]
		public string OptionValue
		{
			get { return _OptionValue; }
			set
			{
				if ((_OptionValue != value))
				{
					_OptionValue = value;
				}
			}
		}
		/// <summary>
		/// SeqNumber is a long?, so a NULL seqnumber is kept as null rather than failing to load or
		/// becoming 0.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_SeqnUmber", Name="seqnumber", DbType="integer", AutoSync=AutoSync.Never)]
		public long? SeqNumber
		{
			get { return _SeqnUmber; }
			set
			{
				if ((_SeqnUmber != value))
				{
					_SeqnUmber = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_WhenObsolete", Name="when_obsolete", DbType="text", AutoSync=AutoSync.Never)]
		public string WhenObsolete
		{
			get { return _WhenObsolete; }
			set
			{
				if ((_WhenObsolete != value))
				{
					_WhenObsolete = value;
				}
			}
		}
	}
}

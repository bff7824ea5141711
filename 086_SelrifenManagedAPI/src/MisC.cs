/*
 * Maps rows of main.misc, a two-column name and value text table, for LINQ to SQL. Each property
 * writes to its field directly through Storage.
 */
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
	[Table(Name="main.misc")]
	public class MisC
	{
		
		private string _name;
		
		private string _value;
		
		public MisC()
		{
		}

		[Column(Storage="_name", Name="name", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				// The store is skipped only when the new string equals the current one. No
				// trimming is done.
				if (this._name != value)
				{
					this._name = value;
				}
			}
		}
		
		[Column(Storage="_value", Name="value", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Value
		{
			get
			{
				return this._value;
			}
			set
			{
				if (this._value != value)
				{
					this._value = value;
				}
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using TormeVan.PelroRix;

namespace TormeVan.Controls.CriteriaControls
{
	/// <summary>
	/// This class is for adding additional functionality to the QueryCriteria service item.
	/// Specifically it is better for manipulating the Values of the QueryCriteria item 
	/// </summary>
	public class QueryCriteriaWrapper : Dictionary<string, QueryCriteriaItem>
	{
		public int AddValue(string name, object value)
		{
			if (ContainsKey(name))
			{
				var list = new List<object>(base[name].Values);
				list.Add(value);
				base[name].Values = new List<object>(list.ToArray());
			}
			else
			{
				QueryCriteriaItem qci = new QueryCriteriaItem();
				List<object> list = new List<object>();
				list.Add(value);
				qci.Values = new List<object>(list.ToArray()); 
				qci.Name = name;

				this.Add(name, qci);
			}

			return this.Count;
		}

		public int AddValue(string name, string value, string type)
		{
			object val;
			switch (type)
			{
				case "datetime":
					val = DateTime.Parse(value);
					break;
				case "int":
					val = Int32.Parse(value); 
					break;
				case "bool":
					val = Boolean.Parse(value);
					break;
				default:
					val = value;
					break;
			}

			return AddValue(name, val);
		}

		public int AddValue(string name, string value)
		{
			return AddValue(name, (object)value);
		}
	}
}

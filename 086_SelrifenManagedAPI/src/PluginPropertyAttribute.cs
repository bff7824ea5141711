using System;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// Marks a plugin property as a per-server setting the host fills in before a collection, and
	/// describes how the settings form shows it. A property shown only for some values of another
	/// property names that property in MasterPropertyId and lists the values in
	/// VisibleIfEqualToValue (or the one value it hides for in VisibleIfNotEqualToValue).
	/// MasterEqualToValueThisSetToValue holds pairs: when the master takes the first value of a
	/// pair, this property is set to the second.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class PluginPropertyAttribute : Attribute
	{
		public string Description { get; set; }
		public object Default { get; set; }
		public bool IsHidden { get; set; }
		public bool IsPassword { get; set; }
		public bool IsTextArea { get; set; }
		public bool IsButterFly { get; set; }
		public DropDown DropDown { get; set; }
		public CollectionType CollectionType { get; set; }
		public string MasterPropertyId { get; set; }
		public object[] VisibleIfEqualToValue { get; set; }
		public object VisibleIfNotEqualToValue { get; set; }
		public object[] MasterEqualToValueThisSetToValue { get; set; }
	}
}

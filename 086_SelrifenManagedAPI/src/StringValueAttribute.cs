using System;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// The display text of an enum member, read by EnumExtensions.GetStringValue.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class StringValueAttribute : Attribute
	{
		public StringValueAttribute(string value)
		{
			StringValue = value;
		}

		public string StringValue { get; private set; }
	}
}

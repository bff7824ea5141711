/*
 * Attribute carrying a display name, set through the constructor or changed through DisplayName.
 */
#region

using System;

#endregion

namespace Common
{
	public class FieldForDisplayAttribute : Attribute
	{
		protected string displayName;

		public FieldForDisplayAttribute( string displayName )
		{
			this.displayName = displayName;
		}

		public string DisplayName
		{
			get { return displayName; }
			set { displayName = value; }
		}
	}
}

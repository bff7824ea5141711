/*
 * Renders wizard step tabs as list items, each wrapping its item's link HTML. Items is created on
 * first access and is never null. An empty list yields an empty string. The output contains only
 * li elements, without a surrounding list.
 */
using System.Collections.Generic;
using System.Text;

namespace TormeVan.Common
{
	public class WizardNavControl
	{
		private List<WizardNavItemControl> _items;
		public List<WizardNavItemControl> Items
		{
			get
			{
				if( _items == null )
				{
					_items = new List<WizardNavItemControl>();
				}
				return _items;
			}
		}

		public string GetHtmlString()
		{
			if( Items.Count == 0 )
				return string.Empty;

			StringBuilder sb = new StringBuilder();
			foreach( WizardNavItemControl item in Items )
			{
				string liStr = string.Empty;
				// A disabled item gets the disabled class even when Selected is true.
				if( item.Enabled )
				{
					if( item.Selected )
						liStr = "<li class='ui-tabs-selected ui-state-active ui-tabs-active'>";
					else
						liStr = "<li>";
				}
				else
				{
					liStr = "<li class='ui-state-disabled'>";
				}

				sb.AppendLine( liStr );
				sb.AppendLine( item.GetHtmlString() );
				sb.AppendLine( "</li>" );

			}
			return sb.ToString();
		}
	}
}

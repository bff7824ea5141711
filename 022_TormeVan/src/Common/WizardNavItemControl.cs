/*
 * One wizard step. Its GetHtmlString returns a link to #stepContainerFrame whose onclick runs
 * ClientAction and whose text is Name inside a span. WizardNavControl reads Enabled and Selected
 * to choose the tab class.
 */
namespace TormeVan.Common
{
	public class WizardNavItemControl
	{
		public string Name
		{
			get;
			set;
		}

		public string Icon
		{
			get;
			set;
		}

		public string ClientAction
		{
			get;
			set;
		}

		public bool Enabled
		{
			get;
			set;
		}

		public bool Selected
		{
			get;
			set;
		}

		public string GetHtmlString()
		{
			string spanText = string.Format( "<span>{0}</span>", this.Name );
			return string.Format( "<a href='#stepContainerFrame' onclick='{1}' style='line-height:1;padding-left:5px;padding-right:5px;font-size:70%'>{0}</a>", spanText, this.ClientAction );
		}
	}
}

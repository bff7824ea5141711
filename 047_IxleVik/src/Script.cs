/*
 * Renders an empty script element whose src joins the application's virtual root with RelPath.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IxleVik {
	public class Script : Control, INamingContainer
	{
		public const string TYPE = "text/javascript";
		public const string ScriptTag = "script";		
		private string relativePath;

		public Script ()
		{
			EnableViewState = false;
		}
		
		public string RelPath{
			get { return relativePath;}
			set { relativePath = value; }
		}

                protected override void Render(HtmlTextWriter writer)
		{
			writer.WriteBeginTag (ScriptTag);
			string appPath = GlobalData.Holder.AppPath;
			// Trims only when both sides carry the slash, so root "/app/" and RelPath "/js/a.js"
			// give "/app/js/a.js" rather than a double slash.
			if (appPath != null && RelPath != null && appPath.EndsWith ("/") && RelPath.StartsWith ("/"))
				appPath = appPath.TrimEnd ('/');
			writer.WriteAttribute ("src",appPath + RelPath);
			writer.WriteAttribute ("type",TYPE);
			writer.Write ('>');
			writer.WriteEndTag (ScriptTag);
			// Any child controls are written after the closing tag.
			base.Render(writer);
		}
		
	}//Script
}

/*
 * Collects Script controls, adding the optional common script first when child controls are
 * created. Any later Script whose RelPath matches one already present is skipped.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IxleVik {
	public class ScriptContainer : PlaceHolder {
		
		private Script common;
		private string commonSrc;
		
		public  ScriptContainer()
		{
			CommonSrc = null;
			this.EnableViewState = false;
		}

		public string CommonSrc {
			get{
				return  commonSrc;
			}
			set {
				commonSrc = value;
			}
		}
		
		protected override void CreateChildControls ()
		{
			AppendCommonScript ();
			base.CreateChildControls ();
		}
		
		public void AppendScript(Script sc)
		{
			bool found=false;
			// Forces child creation first, so the common script comes before appended ones and
			// counts in the duplicate check.
			if (!this.ChildControlsCreated){
				this.EnsureChildControls ();
			}
			foreach (Control c in this.Controls){
				// Compares strings by value, so two null paths also count as duplicates.
				if (c is Script && ((Script)c).RelPath == sc.RelPath){
					found = true; 
					break;
				}	
			}
			if (!found){
				// Puts each added script on its own line in the output.
				this.Controls.Add(new LiteralControl(Environment.NewLine));
				this.Controls.Add(sc);
			}
		}
		
		private  void AppendCommonScript()
		{
			// CommonSrc must be set before children are created; a null or empty value adds
			// nothing.
			if (CommonSrc != null && CommonSrc != String.Empty){
				common = new Script();
				common.RelPath = CommonSrc;
				this.Controls.Add(common);
			}		
		}
		
	}//ScriptContainer
}

/*
 * A div container whose ClearStates lets a criteria holder discard the view state of every child
 * control through ClearChildState.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace TormeVan.Controls.CriteriaFX
{
    public class DSCCriteriaControlsHolder : HtmlContainerControl
    {
        public DSCCriteriaControlsHolder()
            : base("div")
        {
        }
        /// <summary>
        /// HtmlContainerControl clear states
        /// </summary>
        public void ClearStates()
        {
            this.ClearChildState();
        }
    }
}

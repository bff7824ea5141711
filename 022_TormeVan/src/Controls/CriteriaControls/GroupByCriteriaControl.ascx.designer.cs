namespace TormeVan.Controls.CriteriaControls
{
    public partial class GroupByCriteriaControl
    {
        protected global::System.Web.UI.WebControls.DropDownList GroupByLevel1;

        protected global::System.Web.UI.WebControls.DropDownList GroupByLevel2;

        protected global::System.Web.UI.WebControls.DropDownList GroupByLevel3;

        protected global::System.Web.UI.WebControls.DropDownList GroupByLevel4;
    }
}

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditBoxCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.EditBoxCriteriaControl" %>
<div id="IncludeContainer" runat="server"></div>
<asp:TextBox ID="CriteriaControlValue" runat="server" />
<div id="ExcludeContainer" runat="server"></div>
<asp:TextBox ID="ExcludeCriteriaValue" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CheckboxCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.CheckboxCriteriaControl" %>
<asp:CheckBox ID="chbox" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DropDownSelectorCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.DropDownSelectorCriteriaControl" %>
<asp:DropDownList ID="CriteriaControlValue" runat="server" />

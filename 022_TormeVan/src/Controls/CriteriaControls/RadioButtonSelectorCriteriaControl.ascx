<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="RadioButtonSelectorCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.RadioButtonSelectorCriteriaControl" %>
<div id="CriteriaTitleContainer" runat="server"></div>
<asp:RadioButtonList ID="CriteriaControlValue" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MultiCheckboxCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.MultiCheckboxCriteriaControl" %>
<asp:CheckBoxList ID="checkBoxList" runat="server" />

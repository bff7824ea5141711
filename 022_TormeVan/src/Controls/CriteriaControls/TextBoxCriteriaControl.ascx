<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="TextBoxCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.TextBoxCriteriaControl" %>
<div id="CriteriaControlTitle" runat="server"></div>
<asp:TextBox ID="CriteriaControlValue" runat="server" />

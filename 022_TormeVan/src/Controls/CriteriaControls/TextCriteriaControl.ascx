<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="TextCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.TextCriteriaControl" %>
<div id="CriteriaControlTitle" runat="server"></div>
<asp:TextBox ID="CriteriaControlValue" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ListCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.ListCriteriaControl" %>
<input type="hidden" id="Buffer" runat="server" />
<div id="IsNegatedLabel" runat="server"></div>
<asp:LinkButton ID="btEdit" runat="server" Text="Edit" />
<div id="CriteriaControlValueContainer" runat="server"></div>

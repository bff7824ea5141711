<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="HiddenCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.HiddenCriteriaControl" %>
<asp:HiddenField ID="CriteriaControlValue" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DUSSelectorCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.DUSSelectorCriteriaControl" %>
<asp:DropDownList ID="sourceList" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ButterflyControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.ButterflyControl" %>
<asp:ListBox ID="sourceList" runat="server" />
<asp:ListBox ID="destList" runat="server" SelectionMode="Multiple" />

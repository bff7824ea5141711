<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="TargetRenaming.ascx.cs" Inherits="TormeVan.Controls.Wizards.TargetRenaming" %>
<div id="TargetRenamingArea" runat="server"></div>
<asp:TextBox ID="WindowGuid" runat="server" />

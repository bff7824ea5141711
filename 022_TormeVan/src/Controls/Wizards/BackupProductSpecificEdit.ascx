<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="../BackupProductSpecificEdit.ascx.cs" Inherits="TormeVan.Controls.BackupProductSpecificEdit" %>
<table id="BackupSettings" runat="server"></table>
<table id="tblProperties" runat="server"></table>
<asp:Label ID="lblAdvanced" runat="server" />
<table id="tblAdvancedProperties" runat="server"></table>

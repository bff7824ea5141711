<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PropertiesSelectedList.ascx.cs" Inherits="TormeVan.Controls.Wizards.PropertiesSelectedList" %>
<asp:Table ID="SelectedItemsTable" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ErrorMappingList.ascx.cs" Inherits="TormeVan.Controls.ErrorMappingList" %>
<asp:Repeater ID="UserErrorCategoriesContainer" runat="server" />

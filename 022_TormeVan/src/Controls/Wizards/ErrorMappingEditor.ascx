<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ErrorMappingEditor.ascx.cs" Inherits="TormeVan.Controls.Wizards.ErrorMappingEditor" %>
<div id="ErrorMappingDiv" runat="server"></div>
<asp:TextBox ID="WindowGuid" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ProductRegistration.ascx.cs" Inherits="TormeVan.Controls.ProductRegistration" %>
<div id="NewGeneralSettingsContainer" runat="server"></div>
<div id="TagAdminContainer" runat="server"></div>

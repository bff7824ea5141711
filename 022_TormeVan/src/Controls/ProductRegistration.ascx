<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ProductRegistration.ascx.cs" Inherits="TormeVan.Controls.ProductRegistration" EnableViewState="false" %>
<%-- No view state: the page sets which container shows on each request, and the next view (a dashboard) takes this
     view's place in the page and would get its state. --%>
<div id="NewGeneralSettingsContainer" runat="server"></div>
<div id="TagAdminContainer" runat="server"></div>
<div id="FavoritesContainer" runat="server"></div>
<%-- The view's toolbar: the base view's actionsHolder (its actions' buttons, ReloadActions). --%>
<div id="actionsHolder" runat="server"></div>

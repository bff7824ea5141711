<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="TileMonitor.aspx.cs" Inherits="TormeVan.Reports.TileMonitor" %>
<asp:TextBox ID="DerivedReportGuid" runat="server" />
<asp:TextBox ID="TileInstanceID" runat="server" />
<div id="DFXItem" runat="server"></div>
<div id="WidgetTitle" runat="server"></div>
<a id="EditSettings" runat="server" href="#">Criteria</a>
<table id="TileCriteria" runat="server"></table>
<asp:Label ID="TileDateRange" runat="server" />
<asp:Label ID="TileTimeZone" runat="server" />
<asp:Panel ID="WidgetPlace" runat="server" />
<div id="CriteriaControlContainer" runat="server"></div>

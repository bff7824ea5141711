<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DashboardCustomizationIntro.ascx.cs" Inherits="TormeVan.Controls.DashboardFX.Wizard.DashboardCustomizationIntro" %>
<div id="lbIntro" runat="server"></div>
<asp:RadioButton ID="rbOneTile" runat="server" />
<table id="tbOneTile" runat="server"></table>
<asp:RadioButton ID="rbTwoTiles" runat="server" />
<table id="tbTwoTiles" runat="server"></table>
<asp:RadioButton ID="rbThreeTiles" runat="server" />
<table id="tbThreeTiles" runat="server"></table>
<asp:RadioButton ID="rbFourTiles" runat="server" />
<table id="tbFourTiles" runat="server"></table>

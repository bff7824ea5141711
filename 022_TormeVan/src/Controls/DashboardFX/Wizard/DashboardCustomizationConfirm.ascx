<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DashboardCustomizationConfirm.ascx.cs" Inherits="TormeVan.Controls.DashboardFX.Wizard.DashboardCustomizationConfirm" %>
<div id="lbCustomizationCompleted" runat="server"></div>
<table id="AdminPanel" runat="server"></table>
<asp:CheckBox ID="ApplyToMe" runat="server" />
<asp:CheckBox ID="ApplyToRole" runat="server" OnCheckedChanged="ApplyToRole_CheckedChanged" AutoPostBack="true" />
<asp:CheckBoxList ID="Roles" runat="server" />
<asp:Label ID="ErrorMessage" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Dashboard.ascx.cs" Inherits="TormeVan.Controls.DashboardFX.Dashboard" %>
<%@ Register TagPrefix="uc" TagName="NewDashboardCriteriaHolder" Src="~/Controls/CriteriaFX/NewDashboardCriteriaHolder.ascx" %>
<div id="NewDashboardContainer" runat="server"></div>
<uc:NewDashboardCriteriaHolder ID="NewDashboardCriteriaHolder1" runat="server" />
<div id="LicenseBar" runat="server"></div>
<div id="TextLicenseCount" runat="server"></div>
<asp:Button ID="BtnLicenseClose" runat="server" OnClick="BtnLicenseClose_Click" />
<div id="DashboardHolder" runat="server"></div>
<asp:TextBox ID="SelectedReportId" runat="server" />
<asp:Button ID="RedirectReport" runat="server" OnClick="RedirectReport_Click" />
<asp:Button ID="OpenFavoriteSavedReport" runat="server" />
<asp:TextBox ID="TabularReportGUID" runat="server" />
<asp:Button ID="GoToTabular" runat="server" OnClick="GoToTabular_Click" />
<div id="rightNavHolder" runat="server"></div>
<div id="ToolbarButtonsHolder" runat="server"></div>
<div id="ToolbarDialogsHolder" runat="server"></div>

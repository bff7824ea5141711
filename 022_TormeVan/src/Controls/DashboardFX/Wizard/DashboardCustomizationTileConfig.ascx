<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DashboardCustomizationTileConfig.ascx.cs" Inherits="TormeVan.Controls.DashboardFX.Wizard.DashboardCustomizationTileConfig" %>
<%@ Register TagPrefix="uc" TagName="DSCWizardCriteriaHolder" Src="~/Controls/CriteriaFX/DSCWizardCriteriaHolder.ascx" %>
<asp:Label ID="lbReportType" runat="server" />
<asp:DropDownList ID="wddReportTypes" runat="server" />
<asp:RequiredFieldValidator ID="vReportType" runat="server" ControlToValidate="wddReportTypes" />
<div id="RadioButtonsPanel" runat="server"></div>
<asp:Label ID="SelectReport" runat="server" />
<asp:DropDownList ID="wddSavedReports" runat="server" DataTextField="Value" DataValueField="Key" />
<asp:RequiredFieldValidator ID="vSavedReports" runat="server" ControlToValidate="wddSavedReports" />
<asp:Panel ID="accessPanel" runat="server" />
<asp:RadioButtonList ID="accessibility" runat="server" />
<asp:Label ID="ErrorText" runat="server" />
<tvd:SavedReportNameValidator ID="vReportExist" runat="server" ControlToValidate="wddSavedReports" />
<div id="CreatePanel" runat="server"></div>
<uc:DSCWizardCriteriaHolder ID="CriteriaHolder" runat="server" />

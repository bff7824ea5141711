<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditDashboardReportCriteria.ascx.cs" Inherits="TormeVan.Controls.DashboardFX.Wizard.EditDashboardReportCriteria" %>
<%@ Register TagPrefix="uc" TagName="DSCWizardCriteriaHolder" Src="~/Controls/CriteriaFX/DSCWizardCriteriaHolder.ascx" %>
<uc:DSCWizardCriteriaHolder ID="DashboardCriteriaHolder" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ObladexReportSetAssignWizardControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.Obladex.ObladexReportSetAssignWizardControl" %>
<table id="tblObladexReportProperties" runat="server"></table>
<asp:Label ID="lblSelectReportSet" runat="server" />
<asp:ListBox ID="lbSelectedReportSets" runat="server" />
<asp:TextBox ID="reportNameFilter" runat="server" />
<asp:Button ID="btnApplyReportNameFilter" runat="server" />
<asp:Button ID="btnClearReportNameFileter" runat="server" />
<asp:Label ID="lblAvailableSavedReports" runat="server" />
<asp:Label ID="lblAssignedReports" runat="server" />
<asp:ListBox ID="AvailableReportsListBox" runat="server" />
<asp:Button ID="btnRight" runat="server" />
<asp:Button ID="btnLeft" runat="server" />
<asp:ListBox ID="AssignedReportsListBox" runat="server" OnSelectedIndexChanged="AssignedReportsListBox_SelectedIndexChanged" AutoPostBack="true" />
<asp:Label ID="lblObladexReportProperties" runat="server" />
<asp:HiddenField ID="txtSavedReportId" runat="server" />
<asp:HiddenField ID="txtSavedReportName" runat="server" />
<table><tr id="trReportSQL" runat="server"></tr></table>
<asp:Label ID="lblReportSQL" runat="server" />
<asp:TextBox ID="txtReportSQL" runat="server" />
<asp:Label ID="lblReportDescription" runat="server" />
<asp:TextBox ID="txtReportDescription" runat="server" />
<asp:Label ID="lblQualifierType" runat="server" />
<asp:DropDownList ID="ddlQualifierType" runat="server" />
<table><tr id="trDateRangeType" runat="server"></tr></table>
<asp:Label ID="lblDateRangeType" runat="server" />
<asp:DropDownList ID="ddlReportDateRangeType" runat="server" />
<table><tr id="trFixedDateRangeInput" runat="server"></tr></table>
<asp:TextBox ID="txtFixedFromDate" runat="server" />
<asp:TextBox ID="txtFixedFromTime" runat="server" />
<asp:TextBox ID="txtFixedToDate" runat="server" />
<asp:TextBox ID="txtFixedToTime" runat="server" />
<table><tr id="trTimeZone" runat="server"></tr></table>
<asp:Label ID="lblTimeZone" runat="server" />
<asp:DropDownList ID="ddlTimeZones" runat="server" />
<table><tr id="trFloatingDateRangeInput" runat="server"></tr></table>
<asp:TextBox ID="txtLastNDays" runat="server" OnTextChanged="txtLastNDays_TextChanged" AutoPostBack="true" />
<asp:Label ID="lblNumOfDaysError" runat="server" />
<asp:TextBox ID="txtLastNHours" runat="server" OnTextChanged="txtLastNHours_TextChanged" AutoPostBack="true" />
<asp:Label ID="lblNumOfHoursError" runat="server" />

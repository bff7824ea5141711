<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MaintenanceControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.MaintenanceControl" %>
<%@ Register TagPrefix="uc" TagName="MaintenanceItemEditor" Src="~/Controls/Wizards/MaintenanceItemEditor.ascx" %>
<asp:Label ID="lbUpdatesTitle" runat="server" />
<uc:MaintenanceItemEditor ID="BackupDataEditor" runat="server" Description="Backup data" MeasureTitle="days" />
<uc:MaintenanceItemEditor ID="OccupancyDateEditor" runat="server" Description="Occupancy data" MeasureTitle="days" />
<uc:MaintenanceItemEditor ID="MediaDataEditor" runat="server" Description="Media data" MeasureTitle="days" />
<uc:MaintenanceItemEditor ID="PolicyDataEditor" runat="server" Description="Policy data" MeasureTitle="days" />
<uc:MaintenanceItemEditor ID="WeeklySummariesEditor" runat="server" Description="Weekly summaries" MeasureTitle="weeks" />
<uc:MaintenanceItemEditor ID="MonthlySummariesEditor" runat="server" Description="Monthly summaries" MeasureTitle="months" />
<uc:MaintenanceItemEditor ID="ServerMessagesEditor" runat="server" Description="Server messages" MeasureTitle="days" />
<uc:MaintenanceItemEditor ID="JobLogMessagesEditor" runat="server" Description="Job log messages" MeasureTitle="days" />
<asp:Label ID="lbLogTitle" runat="server" />
<uc:MaintenanceItemEditor ID="ActivityLogRetentionEditor" runat="server" Description="Activity log" MeasureTitle="days" ActiveSettingVisible="false" />
<asp:Label ID="lbClientsTitle" runat="server" />
<uc:MaintenanceItemEditor ID="BackupClientsOutdatedEditor" runat="server" Description="Outdated backup clients" MeasureTitle="days" />
<asp:Label ID="lblOrphanAssets" runat="server" />
<uc:MaintenanceItemEditor ID="OrphanAssetsEditor" runat="server" Description="Orphan assets" MeasureTitle="days" />
<asp:Label ID="lbSnapshotRetention" runat="server" />
<uc:MaintenanceItemEditor ID="SnapshotRetentionEditor" runat="server" Description="Snapshots" MeasureTitle="days" ActiveSettingVisible="false" />
<asp:Label ID="lblAutoSavedReportTitle" runat="server" />
<uc:MaintenanceItemEditor ID="AutoSavedReportEditor" runat="server" Description="Auto-saved reports" MeasureTitle="hours" ActiveSettingVisible="false" />
<asp:Label ID="lbSavedReportTitle" runat="server" />
<uc:MaintenanceItemEditor ID="SavedReportsEditor" runat="server" Description="Saved reports" MeasureTitle="days" />
<asp:Label ID="lbRequestTitle" runat="server" />
<uc:MaintenanceItemEditor ID="RequestEditor" runat="server" Description="Requests" MeasureTitle="days" />
<asp:Label ID="Label1" runat="server" />
<uc:MaintenanceItemEditor ID="MaintenanceWindowEditor" runat="server" Description="Maintenance window" MeasureTitle="hours" ActiveSettingVisible="false" />
<asp:Label ID="Label3" runat="server" />
<uc:MaintenanceItemEditor ID="MaxRowsToPrunePerTryEditor" runat="server" Description="Rows pruned per try" MeasureTitle="rows" ActiveSettingVisible="false" />
<asp:Label ID="lbMaintenanceScheduleTitle" runat="server" />
<asp:Label ID="lbMaintenanceSchedule" runat="server" />
<asp:LinkButton ID="lnEditSchedule" runat="server" OnClick="lnEditSchedule_Click" Text="Edit Schedule" />
<tv:SpinEditControl ID="txtTimeout" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MaintenanceControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.MaintenanceControl" %>
<%@ Register TagPrefix="uc" TagName="MaintenanceItemEditor" Src="~/Controls/Wizards/MaintenanceItemEditor.ascx" %>
<asp:Label ID="lbUpdatesTitle" runat="server" />
<uc:MaintenanceItemEditor ID="BackupDataEditor" runat="server" />
<uc:MaintenanceItemEditor ID="OccupancyDateEditor" runat="server" />
<uc:MaintenanceItemEditor ID="MediaDataEditor" runat="server" />
<uc:MaintenanceItemEditor ID="PolicyDataEditor" runat="server" />
<uc:MaintenanceItemEditor ID="WeeklySummariesEditor" runat="server" />
<uc:MaintenanceItemEditor ID="MonthlySummariesEditor" runat="server" />
<uc:MaintenanceItemEditor ID="ServerMessagesEditor" runat="server" />
<uc:MaintenanceItemEditor ID="JobLogMessagesEditor" runat="server" />
<asp:Label ID="lbLogTitle" runat="server" />
<uc:MaintenanceItemEditor ID="ActivityLogRetentionEditor" runat="server" />
<asp:Label ID="lbClientsTitle" runat="server" />
<uc:MaintenanceItemEditor ID="BackupClientsOutdatedEditor" runat="server" />
<asp:Label ID="lblOrphanAssets" runat="server" />
<uc:MaintenanceItemEditor ID="OrphanAssetsEditor" runat="server" />
<asp:Label ID="lbSnapshotRetention" runat="server" />
<uc:MaintenanceItemEditor ID="SnapshotRetentionEditor" runat="server" />
<asp:Label ID="lblAutoSavedReportTitle" runat="server" />
<uc:MaintenanceItemEditor ID="AutoSavedReportEditor" runat="server" />
<asp:Label ID="lbSavedReportTitle" runat="server" />
<uc:MaintenanceItemEditor ID="SavedReportsEditor" runat="server" />
<asp:Label ID="lbRequestTitle" runat="server" />
<uc:MaintenanceItemEditor ID="RequestEditor" runat="server" />
<asp:Label ID="Label1" runat="server" />
<uc:MaintenanceItemEditor ID="MaintenanceWindowEditor" runat="server" />
<asp:Label ID="Label3" runat="server" />
<uc:MaintenanceItemEditor ID="MaxRowsToPrunePerTryEditor" runat="server" />
<asp:Label ID="lbMaintenanceScheduleTitle" runat="server" />
<asp:Label ID="lbMaintenanceSchedule" runat="server" />
<asp:LinkButton ID="lnEditSchedule" runat="server" OnClick="lnEditSchedule_Click" />
<tv:SpinEditControl ID="txtTimeout" runat="server" />

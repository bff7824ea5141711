<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ReportMonitor.aspx.cs" Inherits="TormeVan.Reports.ReportMonitor" %>
<asp:TextBox ID="CurrentReportGuid" runat="server" />
<asp:HiddenField ID="LastSavedDerivedReportGuid" runat="server" />
<div id="ReportContainer" runat="server"></div>
<div id="WidgetPlace" runat="server"></div>

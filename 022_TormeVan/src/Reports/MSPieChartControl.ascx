<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MSPieChartControl.ascx.cs" Inherits="TormeVan.Reports.MSPieChartControl" %>
<input type="hidden" id="PieChartReportGUID" runat="server" />
<asp:UpdatePanel ID="ChartUpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<table><tr><td id="ChartContainer" runat="server"></td></tr></table>
<asp:Button ID="updateChartButton" runat="server" />

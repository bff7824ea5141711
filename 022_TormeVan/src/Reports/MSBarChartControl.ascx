<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MSBarChartControl.ascx.cs" Inherits="TormeVan.Reports.MSBarChartControl" %>
<input type="hidden" id="BarChartReportGUID" runat="server" />
<asp:UpdatePanel ID="ChartUpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<table><tr><td id="ChartContainer" runat="server"></td></tr></table>
<asp:Button ID="updateChartButton" runat="server" />

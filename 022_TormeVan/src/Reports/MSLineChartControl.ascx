<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MSLineChartControl.ascx.cs" Inherits="TormeVan.Reports.MSLineChartControl" %>
<input type="hidden" id="LineChartReportGUID" runat="server" />
<asp:UpdatePanel ID="ChartUpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<table><tr><td id="ChartContainer" runat="server"></td></tr></table>
<asp:Button ID="updateChartButton" runat="server" />

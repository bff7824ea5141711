<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="HighChartsControl.ascx.cs" Inherits="TormeVan.Reports.HighChartsControl" %>
<div id="LoadReportOptions" runat="server"></div>

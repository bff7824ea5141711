<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MasterDetailJqGridControl.ascx.cs" Inherits="TormeVan.Reports.MasterDetailJqGridControl" %>
<div id="LoadReportOptions" runat="server"></div>
<div id="ReportArea"><table id="MasterTable"></table><table id="DetailTable"></table></div>

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PerformanceMetricCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.PerformanceMetricCriteriaControl" %>
<asp:HiddenField ID="MetricData" runat="server" />
<asp:DropDownList ID="MetricGroupName" runat="server" />
<asp:HiddenField ID="MetricNameSelection" runat="server" />
<asp:DropDownList ID="MetricName" runat="server" />

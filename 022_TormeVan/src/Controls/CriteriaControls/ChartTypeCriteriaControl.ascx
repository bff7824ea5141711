<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ChartTypeCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.ChartTypeCriteriaControl" %>
<asp:DropDownList ID="CurrentChartType" runat="server" />

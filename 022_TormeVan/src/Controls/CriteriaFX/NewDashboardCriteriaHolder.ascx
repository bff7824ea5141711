<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="NewDashboardCriteriaHolder.cs" Inherits="TormeVan.Controls.CriteriaFX.NewDashboardCriteriaHolder" %>
<asp:TextBox ID="drillp_reportId" runat="server" />
<asp:TextBox ID="drillp_slice" runat="server" />
<asp:Button ID="NewDrilldownExecute" runat="server" OnClick="NewDrilldownExecute_Click" />
<asp:Label ID="NewDrilldownMessage" runat="server" />
<asp:HiddenField ID="clickedSliceID" runat="server" OnValueChanged="clickedSliceID_ValueChanged" />
<div id="DFXItem" runat="server"></div>
<asp:UpdatePanel ID="updateCriteriaPanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="WidgetPlace" runat="server"></div>

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DFXCriteriaHolder.cs" Inherits="TormeVan.Controls.CriteriaFX.DFXCriteriaHolder" %>
<asp:HiddenField ID="clickedSliceID" runat="server" OnValueChanged="clickedSliceID_ValueChanged" />
<div id="DFXItem" runat="server"></div>
<asp:UpdatePanel ID="updateCriteriaPanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="WidgetPlace" runat="server"></div>

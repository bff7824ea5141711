<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ConsecutiveCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.ConsecutiveCriteriaControl" %>
<asp:DropDownList ID="ConsecutiveCount" runat="server" />

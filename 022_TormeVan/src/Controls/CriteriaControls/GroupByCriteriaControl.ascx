<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="GroupByCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.GroupByCriteriaControl" %>
<asp:DropDownList ID="GroupByLevel1" runat="server" />
<asp:DropDownList ID="GroupByLevel2" runat="server" />
<asp:DropDownList ID="GroupByLevel3" runat="server" />
<asp:DropDownList ID="GroupByLevel4" runat="server" />

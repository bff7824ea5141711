<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ConsecutiveCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.ConsecutiveCriteriaControl" %>
<asp:DropDownList ID="ConsecutiveCount" runat="server">
    <asp:ListItem Value="0" Text="Any" /><asp:ListItem Value="1" /><asp:ListItem Value="2" /><asp:ListItem Value="3" /><asp:ListItem Value="4" />
    <asp:ListItem Value="5" /><asp:ListItem Value="6" /><asp:ListItem Value="7" /><asp:ListItem Value="14" /><asp:ListItem Value="30" />
</asp:DropDownList>

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ReAssignSavedReportOwnerControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.ReAssignSavedReportOwnerControl" %>
<div id="CriteriaControlContainer" runat="server"></div>
<div id="ReAssignSavedReportOwnertContainer" runat="server"></div>
<asp:RadioButtonList ID="accessSettings" runat="server">
<asp:ListItem Value="-2" Text="As is" Selected="True" />
<asp:ListItem Value="0" Text="Administrators" />
<asp:ListItem Value="1" Text="Operators" />
<asp:ListItem Value="3" Text="Everyone" />
<asp:ListItem Value="-1" Text="Private" />
</asp:RadioButtonList>
<asp:ListBox ID="OwnerList" runat="server" DataTextField="Name" DataValueField="ID" />
<asp:TextBox ID="ErrorMessage" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ObladexRoleAssignWizardControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.Obladex.ObladexRoleAssignWizardControl" %>
<asp:Label ID="lblSelectRole" runat="server" />
<asp:ListBox ID="lbSelectedRoles" runat="server" />
<asp:Label ID="lblAvailableReportsets" runat="server" />
<asp:Label ID="lblAssignedReportsets" runat="server" />
<asp:ListBox ID="AvailableReportsetsListBox" runat="server" />
<asp:Button ID="btnRight" runat="server" />
<asp:Button ID="btnLeft" runat="server" />
<asp:ListBox ID="AssignedReportsetsListBox" runat="server" />

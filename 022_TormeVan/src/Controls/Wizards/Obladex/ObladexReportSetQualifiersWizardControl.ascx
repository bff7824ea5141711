<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ObladexReportSetQualifiersWizardControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.Obladex.ObladexReportSetQualifiersWizardControl" %>
<asp:Label ID="lblTitle" runat="server" />
<asp:ListBox ID="lbSelectedReportSets" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:ListBox ID="lbAssignedReportsListBox" runat="server" />
<asp:DropDownList ID="ddlQualifiers" runat="server" />
<asp:Button ID="btnApply" runat="server" OnClick="btnApply_Click" />

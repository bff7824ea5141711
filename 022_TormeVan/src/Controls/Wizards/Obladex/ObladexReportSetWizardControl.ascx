<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ObladexReportSetWizardControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.Obladex.ObladexReportSetWizardControl" %>
<asp:Label ID="lblTitle" runat="server" />
<asp:TextBox ID="txtReportSetName" runat="server" />
<asp:TextBox ID="txtReportSetDescription" runat="server" />
<asp:TextBox ID="txtReportSetTag" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ObladexReportSetDeleteWizardControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.Obladex.ObladexReportSetDeleteWizardControl" %>
<asp:Label ID="lblTitle" runat="server" />
<asp:Label ID="lblSelectedReportSets" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ObladexRoleWizardControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.Obladex.ObladexRoleWizardControl" %>
<asp:Label ID="lblTitle" runat="server" />
<asp:TextBox ID="txtRoleName" runat="server" />
<asp:TextBox ID="txtRoleDescription" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ObladexRoleDeleteWizardControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.Obladex.ObladexRoleDeleteWizardControl" %>
<asp:Label ID="lblTitle" runat="server" />
<asp:Label ID="lblSelectedRoles" runat="server" />

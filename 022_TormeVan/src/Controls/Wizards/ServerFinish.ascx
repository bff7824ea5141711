<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ServerFinish.ascx.cs" Inherits="TormeVan.Controls.Wizards.ServerFinish" %>
<asp:Label ID="lblWizardAddServerReady" runat="server" />
<asp:Label ID="lblSelectUpdates" runat="server" />
<asp:Panel ID="UpdatesContainer" runat="server" />
<asp:HiddenField ID="WindowGuidField" runat="server" />
<asp:Button ID="lbTestConnection" runat="server" />
<asp:Label ID="lblTestConnectionInfo" runat="server" />
<div id="TestConnectionGridArea" runat="server"></div>

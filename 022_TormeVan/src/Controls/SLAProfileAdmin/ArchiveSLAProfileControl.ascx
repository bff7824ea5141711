<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ArchiveSLAProfileControl.cs" Inherits="TormeVan.Controls.SLAProfileAdmin.ArchiveSLAProfileControl" %>
<asp:Label ID="lblConfirmationMessage" runat="server" />

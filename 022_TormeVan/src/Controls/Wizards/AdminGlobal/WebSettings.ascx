<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WebSettings.cs" Inherits="TormeVan.Controls.Wizards.AdminGlobal.WebSettings" %>
<asp:Label ID="lblWebServerHostname" runat="server" />
<asp:TextBox ID="txtLogPath" runat="server" />
<asp:Label ID="lblLogPathWarningMessage" runat="server" />
<asp:Label ID="lblError" runat="server" />

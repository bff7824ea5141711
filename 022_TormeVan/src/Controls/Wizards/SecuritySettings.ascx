<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SecuritySettings.cs" Inherits="TormeVan.Controls.Wizards.SecuritySettings" %>
<div id="divEncryption" runat="server">
<asp:Label ID="lblEncryptionKeyTab" runat="server" />
<asp:Literal ID="lblEncryptionKey" runat="server" />
<asp:TextBox ID="txtEncryptionKey" runat="server" TextMode="Password" />
<asp:Literal ID="lblConfirmEncryptionKey" runat="server" />
<asp:TextBox ID="txtConfirmEncryptionKey" runat="server" TextMode="Password" />
<asp:Label ID="lblEncryptionKeyError" runat="server" />
</div>

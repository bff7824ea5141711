<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="GeneralEmailSettings.ascx.cs" Inherits="TormeVan.Controls.Wizards.GeneralEmailSettings" %>
<asp:Label ID="EmailSettingsTitle" runat="server" />
<asp:Literal ID="Literal9" runat="server" />
<asp:TextBox ID="txtMailServer" runat="server" />
<asp:Literal ID="Literal1" runat="server" />
<asp:TextBox ID="txtMailServerPort" runat="server" />
<asp:Literal ID="Literal2" runat="server" />
<asp:CheckBox ID="cbSendAnon" runat="server" />
<asp:Literal ID="Literal10" runat="server" />
<asp:TextBox ID="txtMailAccountName" runat="server" />
<asp:Literal ID="Literal3" runat="server" />
<asp:Literal ID="Literal11" runat="server" />
<asp:TextBox ID="txtMailPassword" runat="server" />
<asp:Literal ID="Literal12" runat="server" />
<asp:TextBox ID="txtSenderEmail" runat="server" />
<asp:Label ID="txtSenderEmailError" runat="server" Text="A sender e-mail address is needed with a mail server." Visible="false" />
<asp:Literal ID="Literal13" runat="server" />
<asp:TextBox ID="txtSenderName" runat="server" />
<asp:CheckBox ID="cbRequireSSL" runat="server" />
<asp:CheckBox ID="cbStartTLS" runat="server" />
<asp:CheckBox ID="cbEmailEnabled" runat="server" />
<asp:Label ID="ReportURLTitle" runat="server" />
<asp:Literal ID="ReportURL" runat="server" />
<asp:TextBox ID="txtReportURL" runat="server" />
<asp:Label ID="SendTestEmailTitle" runat="server" />
<asp:Literal ID="ToAddress" runat="server" />
<asp:TextBox ID="txtTestEmailRecipient" runat="server" />
<asp:Button ID="btnSendTestEmail" runat="server" OnClick="btnSendTestEmail_Click" />
<asp:Label ID="testSendEmailMessage" runat="server" />

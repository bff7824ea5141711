<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditServerSettings.ascx.cs" Inherits="TormeVan.Controls.Wizards.EditServerSettings" %>
<asp:Label ID="Label1" runat="server" />
<asp:DropDownList ID="ddlDaysBack" runat="server" OnTextChanged="ddlDaysBack_TextChanged" AutoPostBack="true" />
<asp:Label ID="lblSelectDUS" runat="server" />
<asp:DropDownList ID="wddDusList" runat="server" />
<asp:Label ID="lblDCSWarningMessage" runat="server" />
<asp:Literal ID="ltLogging" runat="server" />
<asp:DropDownList ID="ddlLogging" runat="server" />
<asp:Label ID="ChunkSizeLabel" runat="server" />
<asp:DropDownList ID="ddlChunkSize" runat="server" />
<asp:Label ID="ServerGroupLabel" runat="server" />
<asp:DropDownList ID="ddlServerGroup" runat="server" />
<asp:Label ID="RunInProgressAfterBackupLabel" runat="server" />
<asp:DropDownList ID="ddlRunInProgressAfterBackup" runat="server" />

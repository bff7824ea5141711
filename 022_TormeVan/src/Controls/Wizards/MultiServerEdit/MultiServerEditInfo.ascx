<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MultiServerEditInfo.ascx.cs" Inherits="TormeVan.Controls.Wizards.MultiServerEdit.EditMultiServerInfo" %>
<asp:Label ID="lblServerNames" runat="server" />
<asp:TextBox ID="tbServerNames" runat="server" TextMode="MultiLine" Rows="5" />
<asp:RequiredFieldValidator ID="vServerNames" runat="server" ControlToValidate="tbServerNames" />
<asp:CustomValidator ID="vServerName" runat="server" />
<div id="DuplicateNamesErrorMessage" runat="server"></div>
<asp:Literal ID="ltDuplicateServerText" runat="server" />
<asp:Label ID="lblSelectApplicationType" runat="server" />
<asp:Label ID="lblProductType" runat="server" />
<table><tr id="trProperties" runat="server"></tr></table>
<asp:Label ID="lblConfigureServerProperties" runat="server" />
<asp:Panel ID="pnlProperties" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditTargetRenaming.ascx.cs" Inherits="TormeVan.Controls.Wizards.EditTargetRenaming" %>
<table id="TargetRenamingControl" runat="server"></table>
<asp:Label ID="lblTargetName" runat="server" />
<asp:TextBox ID="tbTargetName" runat="server" />
<asp:RequiredFieldValidator ID="valMatchTargetName" runat="server" ControlToValidate="tbTargetName" />
<asp:RadioButtonList ID="rbMatchPortionOfTargetName" runat="server" />
<asp:Label ID="lblDisplayName" runat="server" />
<asp:TextBox ID="tbDisplayName" runat="server" />
<asp:RequiredFieldValidator ID="valDisplayName" runat="server" ControlToValidate="tbDisplayName" />
<asp:Label ID="lblBackupServerTitle" runat="server" />
<div id="ServersPane" runat="server"></div>
<asp:DropDownList ID="ddlBackupServer" runat="server" />
<asp:CheckBox ID="cbAnyBackupServer" runat="server" />
<asp:Label ID="lblBackupClientTitle" runat="server" />
<div id="ClientsPane" runat="server"></div>
<asp:DropDownList ID="ddlBackupClient" runat="server" />
<asp:CheckBox ID="cbAnyBackupClient" runat="server" />
<asp:HiddenField ID="hdnValidation" runat="server" />

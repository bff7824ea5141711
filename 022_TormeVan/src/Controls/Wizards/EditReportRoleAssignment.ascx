<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditReportRoleAssignment.cs" Inherits="TormeVan.Controls.Wizards.EditReportRoleAssignment" %>
<table id="AssignControlTable" runat="server"></table>
<asp:Label ID="lbAssigningFor" runat="server" />
<asp:Label ID="lbEnabled" runat="server" />
<asp:Label ID="lbDisabled" runat="server" />
<asp:ListBox ID="listBoxEnabled" runat="server" />
<asp:Button ID="btnDisable" runat="server" OnClick="btnDisable_Click" />
<asp:Button ID="btnEnable" runat="server" OnClick="btnEnable_Click" />
<asp:ListBox ID="listBoxDisabled" runat="server" />
<asp:Label ID="lbError" runat="server" />

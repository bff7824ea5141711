<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditReportList.cs" Inherits="TormeVan.Controls.Wizards.EditReportList" %>
<table id="emailAlert" runat="server"></table>
<asp:Label ID="lblConfigureEditReportList" runat="server" />
<asp:DropDownList ID="wddReportTypes" runat="server" />
<asp:DropDownList ID="wddSavedReports" runat="server" />
<asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" />
<asp:ListBox ID="lbAssignedReportsListBox" runat="server" />
<asp:Button ID="Button1" runat="server" />

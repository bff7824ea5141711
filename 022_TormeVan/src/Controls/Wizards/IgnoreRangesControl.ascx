<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="IgnoreRangesControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.IgnoreRangesControl" %>
<div id="IgnoreRangesArea" runat="server"></div>
<asp:Button ID="AddRangeBtn" runat="server" />
<asp:Button ID="EditRangeBtn" runat="server" />
<asp:Button ID="DeleteRangeBtn" runat="server" />
<asp:TextBox ID="WindowGuid" runat="server" />
<asp:TextBox ID="BackupClientID" runat="server" />

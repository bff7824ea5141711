<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MaintenanceItemEditor.ascx.cs" Inherits="TormeVan.Controls.Wizards.MaintenanceItemEditor" %>
<table id="EditorPanel" runat="server"></table>
<table><tr><td id="tdActive" runat="server"></td></tr></table>
<asp:CheckBox ID="cbActive" runat="server" />
<asp:Label ID="lbDescription" runat="server" />
<tv:SpinEditControl ID="tbData" runat="server" />
<asp:Label ID="lbMeasureTitle" runat="server" />

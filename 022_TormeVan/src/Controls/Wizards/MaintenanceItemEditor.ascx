<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MaintenanceItemEditor.ascx.cs" Inherits="TormeVan.Controls.Wizards.MaintenanceItemEditor" %>
<table id="EditorPanel" runat="server"><tr>
<td id="tdActive" runat="server"><asp:CheckBox ID="cbActive" runat="server" /></td>
<td><asp:Label ID="lbDescription" runat="server" AssociatedControlID="tbData" /></td>
<td><tv:SpinEditControl ID="tbData" runat="server" /></td>
<td><asp:Label ID="lbMeasureTitle" runat="server" /></td>
</tr></table>

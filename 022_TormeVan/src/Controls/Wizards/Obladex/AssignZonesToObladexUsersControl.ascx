<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AssignZonesToObladexUsersControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.Obladex.AssignZonesToObladexUsersControl" %>
<%@ Register TagPrefix="uc" TagName="PropertiesSelectedList" Src="~/Controls/Wizards/PropertiesSelectedList.ascx" %>
<asp:Label ID="DescriptionLabel" runat="server" />
<asp:DropDownList ID="ZoneTypes" runat="server" />
<asp:Button ID="FilterButton" runat="server" />
<asp:TextBox ID="FilterTextBox" runat="server" />
<asp:CheckBox ID="SelectAll" runat="server" />
<asp:Label ID="lblAssignedZonesHeader" runat="server" />
<asp:LinkButton ID="ClearButton" runat="server" />
<asp:TreeView ID="ZonesTreeView" runat="server" />
<uc:PropertiesSelectedList ID="SelectedZonesControl" runat="server" />

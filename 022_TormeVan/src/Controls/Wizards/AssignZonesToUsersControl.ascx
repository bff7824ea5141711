<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AssignZonesToUsersControl.cs" Inherits="TormeVan.Controls.Wizards.AssignZonesToUsersControl" %>
<%@ Register TagPrefix="uc" TagName="PropertiesSelectedList" Src="~/Controls/Wizards/PropertiesSelectedList.ascx" %>
<asp:Label ID="DescriptionLabel" runat="server" />
<asp:DropDownList ID="ZoneTypes" runat="server" />
<asp:Button ID="FilterButton" runat="server" />
<asp:TextBox ID="FilterTextBox" runat="server" />
<asp:CheckBox ID="SelectAll" runat="server" OnCheckedChanged="SelectAll_CheckedChanged" AutoPostBack="true" />
<asp:Label ID="lblAssignedZonesHeader" runat="server" />
<asp:LinkButton ID="ClearButton" runat="server" OnClick="ClearButton_Click" />
<asp:TreeView ID="ZonesTreeView" runat="server" />
<uc:PropertiesSelectedList ID="SelectedZonesControl" runat="server" />

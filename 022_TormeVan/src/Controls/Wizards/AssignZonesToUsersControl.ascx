<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AssignZonesToUsersControl.cs" Inherits="TormeVan.Controls.Wizards.AssignZonesToUsersControl" %>
<%@ Register TagPrefix="uc" TagName="PropertiesSelectedList" Src="~/Controls/Wizards/PropertiesSelectedList.ascx" %>
<asp:Label ID="DescriptionLabel" runat="server" />
<asp:DropDownList ID="ZoneTypes" runat="server" DataTextField="Name" DataValueField="ID" />
<asp:Button ID="FilterButton" runat="server" OnClick="FilterButton_Click" />
<asp:TextBox ID="FilterTextBox" runat="server" />
<asp:CheckBox ID="SelectAll" runat="server" OnCheckedChanged="SelectAll_CheckedChanged" AutoPostBack="true" />
<asp:Label ID="lblAssignedZonesHeader" runat="server" />
<asp:LinkButton ID="ClearButton" runat="server" OnClick="ClearButton_Click" />
<asp:TreeView ID="ZonesTreeView" runat="server" ShowCheckBoxes="All">
  <DataBindings>
    <asp:TreeNodeBinding DataMember="ZoneType" TextField="Name" Value="0" ShowCheckBox="false" />
    <asp:TreeNodeBinding DataMember="Zone" TextField="Name" ValueField="ID" />
  </DataBindings>
</asp:TreeView>
<uc:PropertiesSelectedList ID="SelectedZonesControl" runat="server" />

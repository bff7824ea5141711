<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PropertiesListControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.PropertiesListControl" %>
<%@ Register TagPrefix="uc" TagName="PropertiesSelectedList" Src="~/Controls/Wizards/PropertiesSelectedList.ascx" %>
<asp:Label ID="lblFindSLAProfile" runat="server" />
<asp:TextBox ID="FilterTextBox" runat="server" />
<asp:Button ID="FilterButton" runat="server" OnClick="FilterButton_Click" />
<asp:CheckBox ID="SelectAll" runat="server" />
<asp:LinkButton ID="ClearButton" runat="server" OnClick="ClearButton_Click" />
<asp:Literal ID="ltHeader" runat="server" />
<div id="ListCriteriaSelector_ScrollContainer" runat="server"></div>
<asp:CheckBoxList ID="SourceListBox" runat="server" AutoPostBack="true" />
<uc:PropertiesSelectedList ID="SelectedPropertiesControl" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ListCriteriaSelector.ascx.cs" Inherits="TormeVan.Controls.Wizards.ListCriteriaSelector" %>
<asp:TextBox ID="FilterTextBox" runat="server" />
<asp:Button ID="FilterButton" runat="server" Text="Filter" OnClick="FilterButton_Click" />
<asp:TextBox ID="NamesTextBox" runat="server" />
<asp:Button ID="ManualAddButton" runat="server" OnClick="ManualAddButton_Click" />
<table><tr><td id="trInNotIn" runat="server"></td></tr></table>
<asp:RadioButton ID="RadioButtonIn" runat="server" />
<asp:RadioButton ID="RadioButtonNotIn" runat="server" />
<asp:CheckBox ID="SelectAll" runat="server" />
<asp:LinkButton ID="ClearButton" runat="server" OnClick="ClearButton_Click" />
<asp:Label ID="applyRemindMessage" runat="server" />
<input type="hidden" id="ScrollPos" runat="server" />
<input type="hidden" id="ScrollElem" runat="server" />
<asp:GridView ID="CriteriaListGridView" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="CriteriaListGridView_PageIndexChanging">
    <Columns><asp:TemplateField><ItemTemplate><asp:CheckBox ID="CriteriaCheckBox" runat="server" Text='<%# Eval("Value") %>' /></ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<asp:Button ID="ApplySelectionButton" runat="server" OnClick="ApplySelectionButton_Click" />
<tv:SelectedValuesList ID="SelectedValuesList" runat="server" />
<asp:Label ID="WarningMsgLabel" runat="server" />
<asp:HiddenField ID="isDirty" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditSchedule.ascx.cs" Inherits="TormeVan.Controls.EditSchedule" %>
<asp:Label ID="lblName" runat="server" />
<asp:TextBox ID="txtName" runat="server" />
<asp:Label ID="lblWarningMessage" runat="server" />
<asp:CheckBox ID="cbEnabled" runat="server" Text="Enabled" />
<asp:Literal ID="ltTimezone" runat="server" />
<asp:DropDownList ID="ddlTimezones" runat="server" />
<asp:Literal ID="ltSettings" runat="server" />
<asp:RadioButton ID="rMinutes" runat="server" GroupName="Frequency" AutoPostBack="true" Text="Minutes" />
<asp:RadioButton ID="rDaily" runat="server" GroupName="Frequency" AutoPostBack="true" Text="Daily" />
<asp:RadioButton ID="rWeekly" runat="server" GroupName="Frequency" AutoPostBack="true" Text="Weekly" />
<asp:RadioButton ID="rMonthly" runat="server" GroupName="Frequency" AutoPostBack="true" Text="Monthly" />
<asp:Panel ID="Minutes" runat="server">
<asp:Label ID="lbMinutesCaption" runat="server" />
<asp:DropDownList ID="ddlMinutes" runat="server">
    <asp:ListItem Value="5" /><asp:ListItem Value="10" /><asp:ListItem Value="15" /><asp:ListItem Value="30" />
</asp:DropDownList>
<asp:Label ID="lbMinutes" runat="server" />
</asp:Panel>
<asp:Panel ID="Daily" runat="server">
<asp:Label ID="ltHourly" runat="server" />
<asp:CheckBoxList ID="cblHours" runat="server" />
</asp:Panel>
<asp:Panel ID="Weekly" runat="server">
<asp:Label ID="ltWeekly" runat="server" />
<asp:CheckBoxList ID="cblDayOfWeeks" runat="server" />
</asp:Panel>
<asp:Panel ID="Monthly" runat="server">
<asp:Label ID="ltMonthly" runat="server" />
<asp:RadioButton ID="day" runat="server" GroupName="MonthlyDay" Checked="true" />
<tv:SpinEditControl ID="wneMonthlyDay" runat="server" />
<asp:Label ID="lbSuffixDay" runat="server" />
<asp:RadioButton ID="the" runat="server" GroupName="MonthlyDay" />
<asp:DropDownList ID="ddlMonthlyWeek" runat="server" />
<asp:DropDownList ID="ddlMonthlyDayOfWeek" runat="server" />
</asp:Panel>
<asp:Label ID="Label1" runat="server" />
<tv:SpinEditControl ID="wneHours" runat="server" />
<tv:SpinEditControl ID="wneMinutes" runat="server" />

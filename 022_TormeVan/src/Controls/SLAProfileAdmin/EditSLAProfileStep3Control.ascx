<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditSLAProfileSteps.ascx.cs" Inherits="TormeVan.Controls.SLAProfileAdmin.EditSLAProfileStep3Control" %>
<asp:Label ID="ValidationMessage" runat="server" Text="Full backups or any backups need a requirement." Visible="false" />
<h4>Full backups</h4>
<asp:DropDownList ID="FullSlaTypeDropDown" runat="server" AutoPostBack="true" OnSelectedIndexChanged="FullSlaTypeDropDown_SelectedIndexChanged">
    <asp:ListItem Text="Each day with activity" />
    <asp:ListItem Text="Daily" />
    <asp:ListItem Text="Weekly" />
    <asp:ListItem Text="Monthly" />
    <asp:ListItem Text="No requirement" />
</asp:DropDownList>
<asp:Panel ID="FullPerActiveDayPanel" runat="server" ScrollBars="Auto">
  <asp:RadioButtonList ID="FullPerActiveDayAttemptTypeRadioList" runat="server">
    <asp:ListItem Text="Any attempt" Selected="True" /><asp:ListItem Text="Last attempt" /><asp:ListItem Text="All attempts" />
  </asp:RadioButtonList>
</asp:Panel>
<asp:Panel ID="FullDailyPanel" runat="server" ScrollBars="Auto">
  <asp:RadioButtonList ID="FullDailyAttemptTypeRadioList" runat="server">
    <asp:ListItem Text="Any attempt" Selected="True" /><asp:ListItem Text="Last attempt" /><asp:ListItem Text="All attempts" />
  </asp:RadioButtonList>
  <asp:CheckBoxList ID="FullDailyDaysCheckboxList" runat="server">
    <asp:ListItem Text="Sunday" />
    <asp:ListItem Text="Monday" />
    <asp:ListItem Text="Tuesday" />
    <asp:ListItem Text="Wednesday" />
    <asp:ListItem Text="Thursday" />
    <asp:ListItem Text="Friday" />
    <asp:ListItem Text="Saturday" />
  </asp:CheckBoxList>
</asp:Panel>
<asp:Panel ID="FullWeeklyPanel" runat="server" ScrollBars="Auto">
  <asp:DropDownList ID="FullWeeklyStartDropdown" runat="server">
    <asp:ListItem Text="Sunday" />
    <asp:ListItem Text="Monday" />
    <asp:ListItem Text="Tuesday" />
    <asp:ListItem Text="Wednesday" />
    <asp:ListItem Text="Thursday" />
    <asp:ListItem Text="Friday" />
    <asp:ListItem Text="Saturday" />
  </asp:DropDownList>
  <asp:CheckBoxList ID="FullWeeklyDaysCheckboxList" runat="server">
    <asp:ListItem Text="Sunday" />
    <asp:ListItem Text="Monday" />
    <asp:ListItem Text="Tuesday" />
    <asp:ListItem Text="Wednesday" />
    <asp:ListItem Text="Thursday" />
    <asp:ListItem Text="Friday" />
    <asp:ListItem Text="Saturday" />
  </asp:CheckBoxList>
</asp:Panel>
<asp:Panel ID="FullMonthlyPanel" runat="server" ScrollBars="Auto">Once a month.</asp:Panel>
<asp:Panel ID="FullNoRequirementPanel" runat="server" ScrollBars="Auto">No requirement.</asp:Panel>
<h4>Any backups</h4>
<asp:DropDownList ID="AnySlaTypeDropDown" runat="server" AutoPostBack="true" OnSelectedIndexChanged="AnySlaTypeDropDown_SelectedIndexChanged">
    <asp:ListItem Text="Each day with activity" />
    <asp:ListItem Text="Daily" />
    <asp:ListItem Text="Weekly" />
    <asp:ListItem Text="Monthly" />
    <asp:ListItem Text="No requirement" />
</asp:DropDownList>
<asp:Panel ID="AnyPerActiveDayPanel" runat="server" ScrollBars="Auto">
  <asp:RadioButtonList ID="AnyPerActiveDayAttemptTypeRadioList" runat="server">
    <asp:ListItem Text="Any attempt" Selected="True" /><asp:ListItem Text="Last attempt" /><asp:ListItem Text="All attempts" />
  </asp:RadioButtonList>
</asp:Panel>
<asp:Panel ID="AnyDailyPanel" runat="server" ScrollBars="Auto">
  <asp:RadioButtonList ID="AnyDailyAttemptTypeRadioList" runat="server">
    <asp:ListItem Text="Any attempt" Selected="True" /><asp:ListItem Text="Last attempt" /><asp:ListItem Text="All attempts" />
  </asp:RadioButtonList>
  <asp:CheckBoxList ID="AnyDailyDaysCheckboxList" runat="server">
    <asp:ListItem Text="Sunday" />
    <asp:ListItem Text="Monday" />
    <asp:ListItem Text="Tuesday" />
    <asp:ListItem Text="Wednesday" />
    <asp:ListItem Text="Thursday" />
    <asp:ListItem Text="Friday" />
    <asp:ListItem Text="Saturday" />
  </asp:CheckBoxList>
</asp:Panel>
<asp:Panel ID="AnyWeeklyPanel" runat="server" ScrollBars="Auto">
  <asp:DropDownList ID="AnyWeeklyStartDropdown" runat="server">
    <asp:ListItem Text="Sunday" />
    <asp:ListItem Text="Monday" />
    <asp:ListItem Text="Tuesday" />
    <asp:ListItem Text="Wednesday" />
    <asp:ListItem Text="Thursday" />
    <asp:ListItem Text="Friday" />
    <asp:ListItem Text="Saturday" />
  </asp:DropDownList>
  <asp:CheckBoxList ID="AnyWeeklyDaysCheckboxList" runat="server">
    <asp:ListItem Text="Sunday" />
    <asp:ListItem Text="Monday" />
    <asp:ListItem Text="Tuesday" />
    <asp:ListItem Text="Wednesday" />
    <asp:ListItem Text="Thursday" />
    <asp:ListItem Text="Friday" />
    <asp:ListItem Text="Saturday" />
  </asp:CheckBoxList>
</asp:Panel>
<asp:Panel ID="AnyMonthlyPanel" runat="server" ScrollBars="Auto">Once a month.</asp:Panel>
<asp:Panel ID="AnyNoRequirementPanel" runat="server" ScrollBars="Auto">No requirement.</asp:Panel>
<asp:CheckBox ID="EnableBackupWindowCheckbox" runat="server" AutoPostBack="true" Text="Backup window" />
<asp:DropDownList ID="BackupWindowStartDropdown" runat="server" />
<asp:DropDownList ID="BackupWindowEndDropdown" runat="server" />
<asp:Label ID="BackupDayBeginsAtLabel" runat="server" />
<asp:CheckBox ID="IgnoreWindowOnWeekendsCheckbox" runat="server" Text="Ignore the window on weekends" />

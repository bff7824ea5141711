<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DateTimePickerFromToDurationCriteriaControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.DateTimePickerFromToDurationCriteriaControl" %>
<asp:DropDownList ID="DateOptions" runat="server" />
<asp:RadioButton ID="rbFromTo" runat="server" GroupName="DateRange" Text="From - to" />
<asp:RadioButton ID="rbLastDays" runat="server" GroupName="DateRange" Text="Last days" />
<asp:RadioButton ID="rbLastHours" runat="server" GroupName="DateRange" Text="Last hours" />
<tv:DatePickerControl ID="startDatePicker" runat="server" />
<tv:DatePickerControl ID="endDatePicker" runat="server" />
<tv:SpinEditControl ID="lastNDays" runat="server" />
<tv:SpinEditControl ID="lastNHours" runat="server" />
<asp:CheckBox ID="cbTimeEnable" runat="server" />
<asp:TextBox ID="startHourEdit" runat="server" />
<asp:TextBox ID="endHourEdit" runat="server" />
<asp:Label ID="daysError" runat="server" />
<asp:Label ID="hoursError" runat="server" />
<asp:Label ID="fromToError" runat="server" />
<div id="timeZoneContainer" runat="server"></div>
<div id="customHourRangeContainer" runat="server"></div>
<div id="lastNHoursContainer" runat="server"></div>
<asp:DropDownList ID="TimeZone" runat="server" />
<div id="backupServerTimeDisplay" runat="server"></div>
<asp:CheckBox ID="cbDisplayInBackupServerTime" runat="server" />
<asp:CustomValidator ID="dateCriteriaChecker" runat="server" OnServerValidate="dateCriteriaChecker_Server" />

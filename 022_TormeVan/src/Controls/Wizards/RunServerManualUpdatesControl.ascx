<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="RunServerManualUpdatesControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.RunServerManualUpdatesControl" %>
<div id="CriteriaControlContainer" runat="server"></div>
<div id="RunServerManualUpdatesContainer" runat="server"></div>
<asp:RadioButtonList ID="DateRangeRadioButtonList" runat="server" OnSelectedIndexChanged="DateRangeRadioButtonList_SelectedIndexChanged" AutoPostBack="true" />
<asp:Label ID="lblTimeoutOverride" runat="server" />
<tv:SpinEditControl ID="wneTimeoutOverride" runat="server" />
<asp:Label ID="lblTimeoutOverrideEnd" runat="server" />
<div id="customSettings" runat="server"></div>
<asp:CheckBox ID="CBFromDateTimeEnable" runat="server" />
<tv:DatePickerControl ID="startDatePicker" runat="server" />
<asp:CheckBox ID="CBToDateTimeEnable" runat="server" />
<tv:DatePickerControl ID="endDatePicker" runat="server" />
<asp:TextBox ID="startTimeEdit" runat="server" />
<asp:TextBox ID="endTimeEdit" runat="server" />
<asp:DropDownList ID="timeZoneList" runat="server" />
<asp:TextBox ID="errorMessage" runat="server" />

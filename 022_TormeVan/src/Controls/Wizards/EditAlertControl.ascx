<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditAlertControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.EditAlertControl" %>
<%@ Register TagPrefix="uc" TagName="DSCWizardCriteriaHolder" Src="~/Controls/CriteriaFX/DSCWizardCriteriaHolder.ascx" %>
<table id="emailAlert" runat="server"></table>
<asp:Label ID="lblConfigureAlert" runat="server" />
<asp:DropDownList ID="wddAlertType" runat="server" />
<asp:TextBox ID="txtAlertName" runat="server" />
<asp:RequiredFieldValidator ID="vAlertName" runat="server" ControlToValidate="txtAlertName" />
<asp:Label ID="AlertNameCollisionMessage" runat="server" Visible="false" />
<table><tr id="snowInstancetr" runat="server"></tr></table>
<asp:DropDownList ID="wddSnowInstance" runat="server" />
<table><tr id="enabledtr" runat="server"></tr></table>
<asp:CheckBox ID="cbEnabled" runat="server" />
<asp:DropDownList ID="wddTypes" runat="server" />
<table><tr id="Choosefailure_tr" runat="server"></tr></table>
<asp:DropDownList ID="wddAlertCriteria" runat="server" />
<table><tr id="failureGrowth_trigger_tr" runat="server"></tr></table>
<span id="labelGrowth" runat="server"></span>
<asp:TextBox ID="neGrowth" runat="server" />
<table><tr id="failureRange_trigger_tr" runat="server"></tr></table>
<span id="labelRange" runat="server"></span>
<asp:TextBox ID="neRange" runat="server" />
<table><tr id="failureCount_trigger_tr" runat="server"></tr></table>
<span id="labelfailurecount" runat="server"></span>
<span id="labelPercent" runat="server"></span>
<span id="labelGB" runat="server"></span>
<asp:TextBox ID="neCount" runat="server" />
<asp:TextBox ID="neStorage" runat="server" />
<table><tr id="WriteToEventViewer_tr" runat="server"></tr></table>
<asp:CheckBox ID="cbWriteToEventViewer" runat="server" />
<table><tr id="OnlyAlertNoData_tr" runat="server"></tr></table>
<asp:CheckBox ID="cbOnlyAlertNoData" runat="server" />
<table><tr id="existingSavedReport_tr" runat="server"></tr></table>
<asp:DropDownList ID="wddSavedReports" runat="server" />
<table><tr id="emailAddressestr" runat="server"></tr></table>
<span id="lblEmailAdress" runat="server"></span>
<span id="lblEmailAdress_ticketingalert" runat="server"></span>
<asp:CheckBox ID="cbEmailWhenOpenTicketFails" runat="server" />
<asp:TextBox ID="txtAlertEmails" runat="server" />
<table><tr id="emailMessagetr" runat="server"></tr></table>
<asp:TextBox ID="txtAlertEmailMessage" runat="server" />
<table><tr id="attachmentstr" runat="server"></tr></table>
<asp:CheckBox ID="HtmAttachedCheckBox" runat="server" />
<asp:CheckBox ID="HtmInlineCheckBox" runat="server" />
<asp:CheckBox ID="PdfCheckBox" runat="server" />
<asp:CheckBox ID="CsvCheckBox" runat="server" />
<asp:CheckBox ID="TxtCheckBox" runat="server" />
<table><tr id="sndefaultsHeader" runat="server"></tr></table>
<table><tr id="sndefaultImpacttr" runat="server"></tr></table>
<asp:TextBox ID="defaultImpact" runat="server" />
<table><tr id="sndefaultUrgencytr" runat="server"></tr></table>
<asp:TextBox ID="defaultUrgency" runat="server" />
<table><tr id="snStaticFieldstr" runat="server"></tr></table>
<asp:DropDownList ID="ddStaticField" runat="server" />
<asp:TextBox ID="txtStaticValue" runat="server" />
<asp:Button ID="btnAddStatic" runat="server" OnClick="btnAddStatic_Click" />
<asp:ListBox ID="lbStaticField" runat="server" />
<asp:Button ID="btDelStatic" runat="server" OnClick="btnDelStatic_Click" />
<table><tr id="trCreateTestTicket" runat="server"></tr></table>
<asp:Button ID="btnCreateTestTicket" runat="server" OnClick="btnCreateTestTicket_Click" />
<table><tr id="trTxtCreateTestTicket" runat="server"></tr></table>
<asp:TextBox ID="txtCreateTestTicket" runat="server" />
<table><tr id="snZoneFieldstr" runat="server"></tr></table>
<asp:DropDownList ID="ddDynamicField" runat="server" />
<asp:DropDownList ID="ddDynamicZone" runat="server" />
<asp:Button ID="btnAddDynamic" runat="server" OnClick="btnAddDynamic_Click" />
<asp:ListBox ID="lbDynamicField" runat="server" />
<asp:Button ID="btDelDynamic" runat="server" OnClick="btnDelDynamic_Click" />
<table><tr id="trTicketing" runat="server"></tr></table>
<asp:DropDownList ID="wddTicket" runat="server" />
<a id="aTicketInstructions" runat="server"></a>
<asp:Table ID="tbTicket" runat="server" />
<table><tr id="snDetailForWorkNotestr" runat="server"></tr></table>
<asp:Label ID="lblDetailsForWorknotes" runat="server" />
<asp:TextBox ID="txtDetailsForWorknotes" runat="server" />
<div id="detailsForWorknotesErrorMsg" runat="server"></div>
<table id="tbAlertCriteria_Filter" runat="server"></table>
<asp:Label ID="lblAlertCriteria" runat="server" />
<asp:RadioButton ID="SelectReportRadioButton" runat="server" />
<asp:RadioButton ID="CreateReportRadioButton" runat="server" />
<div id="CreatePanel" runat="server"></div>
<uc:DSCWizardCriteriaHolder ID="CriteriaHolder" runat="server" />
<span id="label1" runat="server"></span>
<span id="label2" runat="server"></span>
<span id="label3" runat="server"></span>
<asp:TextBox ID="neValue" runat="server" />

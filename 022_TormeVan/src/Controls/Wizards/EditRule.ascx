<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditRule.ascx.cs" Inherits="TormeVan.Controls.Wizards.EditRule" %>
<%@ Register TagPrefix="uc" TagName="DSCWizardCriteriaHolder" Src="~/Controls/CriteriaFX/DSCWizardCriteriaHolder.ascx" %>
<table id="ruleDetail" runat="server"></table>
<table><tr id="rowEvalOrder" runat="server"></tr></table>
<asp:Label ID="lbEvalOrder" runat="server" />
<asp:TextBox ID="txtRuleName" runat="server" />
<asp:Label ID="lblEmptyRuleName" runat="server" />
<asp:DropDownList ID="ddlRuleGroupSelector" runat="server" />
<asp:DropDownList ID="ddlRuleSearchScopeSelector" runat="server" />
<asp:TextBox ID="txtRuleSearchTerm" runat="server" />
<asp:Label ID="lblRuleSearchTermExceedLimit" runat="server" />
<asp:HiddenField ID="hfQcsId" runat="server" />
<asp:HyperLink ID="aRuleCriteriaToggle" runat="server" Text="Criteria" />
<asp:Button ID="btnHiddenCriteriaHolderClicker" runat="server" OnClick="btnHiddenCriteriaHolderClicker_OnClick" />
<div id="ruleCriteria" runat="server"><uc:DSCWizardCriteriaHolder ID="CriteriaHolder" runat="server" /></div>
<asp:Label ID="lbConfiguration" runat="server" />
<asp:Label ID="lbAssignedZones" runat="server" />
<div id="hiddenZoneHolder" runat="server"></div>
<uc:DSCWizardCriteriaHolder ID="ZoneCriteriaWizard" runat="server" />
<table id="ruleConfiguration" runat="server"></table>
<asp:DropDownList ID="ddlOwner" runat="server" />
<asp:DropDownList ID="ddlPriceList" runat="server" />
<asp:DropDownList ID="ddlSlaProfile" runat="server" />
<asp:DropDownList ID="ddlTimeZone" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DataCollectorControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.AdminGlobal.DataCollectorControl" %>
<asp:Label ID="lblHostName" runat="server" />
<asp:Label ID="txtNoSettings" runat="server" />
<asp:CheckBox ID="chkEnabled" runat="server" />
<asp:CheckBox ID="chkDecommission" runat="server" />
<asp:TextBox ID="txtCacheLocation" runat="server" />
<asp:TextBox ID="txtDataCollectorLogPath" runat="server" />
<asp:HiddenField ID="hdnDataCollectorId" runat="server" />
<asp:Label ID="lblBackupConcurrency" runat="server" />
<tv:SpinEditControl ID="txtBackupJobConcurrency" runat="server" />
<asp:Label ID="lblInProgressJobsConcurrency" runat="server" />
<tv:SpinEditControl ID="txtInProgressJobsConcurrency" runat="server" />
<asp:Label ID="lblOccupancyConcurrency" runat="server" />
<tv:SpinEditControl ID="txtMediaInventoryConcurrency" runat="server" />
<asp:Label ID="lblDisasterRecoveryConcurrency" runat="server" />
<tv:SpinEditControl ID="txtDisasterRecoveryConcurrency" runat="server" />
<asp:Label ID="lblMediaConcurrency" runat="server" />
<tv:SpinEditControl ID="txtMediaActivityConcurrency" runat="server" />
<asp:Label ID="lblPolicyConcurrency" runat="server" />
<tv:SpinEditControl ID="txtPolicyUpdateConcurrency" runat="server" />
<asp:Label ID="lblStorageConcurrency" runat="server" />
<tv:SpinEditControl ID="txtStorageConcurrency" runat="server" />
<asp:Label ID="lblBeReportGenConcurrency" runat="server" />
<tv:SpinEditControl ID="txtBeReportGenConcurrency" runat="server" />
<asp:Label ID="lblXdmConcurrency" runat="server" />
<tv:SpinEditControl ID="txtXdmUpdateConcurrency" runat="server" />
<asp:Label ID="lblMaxConcurrency" runat="server" />
<tv:SpinEditControl ID="txtMaxConcurrency" runat="server" />
<table id="loggedServices" runat="server">
<tr><td id="chkLogDUSRow" runat="server"><asp:CheckBox ID="chkLogDUS" runat="server" /></td></tr>
<tr><td id="chkPruneRow" runat="server"><asp:CheckBox ID="chkPrune" runat="server" /></td></tr>
<tr><td id="chkReportGenRow" runat="server"><asp:CheckBox ID="chkReportGen" runat="server" /></td></tr>
<tr><td id="chkSlaCompRow" runat="server"><asp:CheckBox ID="chkSlaComp" runat="server" /></td></tr>
<tr><td id="chkApplyRulesRow" runat="server"><asp:CheckBox ID="chkApplyRules" runat="server" /></td></tr>
<tr><td id="chkClientIgnoreUpdateRow" runat="server"><asp:CheckBox ID="chkClientIgnoreUpdate" runat="server" /></td></tr>
<tr><td id="chkLogExtInfoRow" runat="server"><asp:CheckBox ID="chkLogExtInfo" runat="server" /></td></tr>
</table>

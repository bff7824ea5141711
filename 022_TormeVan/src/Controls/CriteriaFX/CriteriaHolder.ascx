<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CriteriaHolder.ascx.cs" Inherits="TormeVan.Controls.CriteriaFX.CriteriaHolder" %>
<div id="DFXItem" runat="server"></div>
<asp:HiddenField ID="clickedSliceID" runat="server" />
<div id="FavoritesStarDiv" runat="server"></div>
<div id="ReportNameHolderContainer" runat="server"></div>
<div id="ReportNameHolder" runat="server"></div>
<div id="ReportTypeHolderContainer" runat="server"></div>
<div id="ReportTypeHolder" runat="server"></div>
<div id="CurrentSavedReport" runat="server" style="display:none"></div>
<asp:DropDownList ID="RelatedReportsDropDown" runat="server" />
<div id="ReportAnnotationHolderContainer" runat="server"></div>
<div id="ReportAnnotationHolder" runat="server"></div>
<div id="TopToolbarContainer" runat="server"></div>
<div id="TileDateRangeContainer" runat="server"></div>
<asp:Label ID="TileDateRange" runat="server" />
<div id="errorMsg" runat="server"></div>
<div id="ReportImpactsMessage" runat="server"></div>
<div id="WidgetMenu" runat="server"></div>
<div id="SelrifenAppFeature" runat="server"></div>
<div id="DisplayedCriteriaHolder" runat="server"></div>
<asp:HiddenField ID="criteriaChangedFlag" runat="server" />
<asp:UpdatePanel ID="UpdateSaveReportPanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Button ID="SaveReportButton" runat="server" Text="Save" UseSubmitBehavior="false" OnClientClick="Selrifen.SaveReport.Open();" OnClick="SaveReportButton_Click" />
<asp:Button ID="RunReportButton" runat="server" Text="Run" UseSubmitBehavior="false" OnClick="RunReportButton_Click" />
<asp:Button ID="ClearCriteriaButton" runat="server" OnClick="ClearCriteriaButton_Click" />
<asp:UpdatePanel ID="updateCriteriaPanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="WidgetPlace" runat="server"></div>

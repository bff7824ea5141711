<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DSCWizardCriteriaHolder.cs" Inherits="TormeVan.Controls.CriteriaFX.DSCWizardCriteriaHolder" %>
<tvc:DSCCriteriaControlsHolder ID="CriteriaControlsPlaceHolder" runat="server" />

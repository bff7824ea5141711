<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WizardFX.ascx.cs" Inherits="TormeVan.Controls.Wizards.WizardFX" %>
<asp:Label ID="lblActiveStep" runat="server" />
<asp:Label ID="lblSaveErrorMessage" runat="server" />
<table><tr><td id="tdMain" runat="server"></td></tr></table>
<asp:TextBox ID="WindowGuidInput" runat="server" />
<input type="hidden" id="hdnActiveStep" runat="server" />
<input type="hidden" id="hdnGotoStep" runat="server" />
<asp:Button ID="wibtnGotoStep" runat="server" />
<asp:Button ID="wibtnFinish" runat="server" />
<asp:Button ID="wibtnCancel" runat="server" CausesValidation="false" />

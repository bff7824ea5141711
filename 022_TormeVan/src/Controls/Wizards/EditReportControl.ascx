<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditReportWizard.cs" Inherits="TormeVan.Controls.Wizards.EditReportControl" %>
<div id="CriteriaControlContainer" runat="server"></div>

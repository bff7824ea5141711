<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditBackupProductSchedule.ascx.cs" Inherits="TormeVan.Controls.Wizards.EditBackupProductSchedule" %>
<div id="SchedulesActions" runat="server"></div>
<asp:Panel ID="SchedulesContainer" runat="server" />
<asp:Label ID="lblAdvancedProperties" runat="server" />

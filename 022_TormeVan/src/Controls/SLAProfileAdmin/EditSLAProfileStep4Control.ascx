<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditSLAProfileSteps.ascx.cs" Inherits="TormeVan.Controls.SLAProfileAdmin.EditSLAProfileStep4Control" %>
<asp:Label ID="lblPrunePrevious" runat="server" Text="Prune the SLA details older than" />
<tv:SpinEditControl ID="wnePruneDays" runat="server" />
<asp:Label ID="lblDaysFrom" runat="server" Text="days from now" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SlaSettings.cs" Inherits="TormeVan.Controls.Wizards.AdminGlobal.SlaSettings" %>
<asp:Label ID="lbUpdatesSLA" runat="server" />
<tv:SpinEditControl ID="txtMaxDays" runat="server" />
<tv:SpinEditControl ID="txtNumMin" runat="server" />
<asp:Label ID="lbSlaPopup" runat="server" />
<asp:CheckBox ID="cbSlaPopup" runat="server" />

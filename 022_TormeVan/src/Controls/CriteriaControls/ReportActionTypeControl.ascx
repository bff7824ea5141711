<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ReportActionTypeControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.ReportActionTypeControl" %>
<asp:CheckBoxList ID="ActionTypeMask" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ZeroByteControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.ZeroByteControl" %>
<asp:CheckBoxList ID="ZeroBytesMask" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ErrorSetControl.ascx.cs" Inherits="TormeVan.Controls.CriteriaControls.ErrorSetControl" %>
<asp:HiddenField ID="rbStorage" runat="server" />
<div id="ErrorSetContainerCallButton" runat="server"></div>
<div id="ErrorSetContainer" runat="server"></div>

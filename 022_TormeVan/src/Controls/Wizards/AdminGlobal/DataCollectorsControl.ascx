<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DataCollectorsControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.AdminGlobal.DataCollectorsControl" %>
<asp:Label ID="lblDataCollectors" runat="server" Text="Data collector" AssociatedControlID="ddlDataCollectors" />
<asp:DropDownList ID="ddlDataCollectors" runat="server" AutoPostBack="true" />
<asp:PlaceHolder ID="phDataCollector" runat="server" />

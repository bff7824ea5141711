<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditPriceList.cs" Inherits="TormeVan.Controls.Wizards.EditPriceList" %>
<asp:Label ID="lblPriceName" runat="server" />
<asp:TextBox ID="txtPriceName" runat="server" />
<asp:RequiredFieldValidator ID="vPriceName" runat="server" ControlToValidate="txtPriceName" ErrorMessage="A price list needs a name." />
<asp:Label ID="NameCollisionMessage" runat="server" Visible="false" />
<asp:Label ID="lblDescription" runat="server" />
<textarea id="txtDescription" runat="server"></textarea>
<asp:Label ID="lblChargePerBackupJob" runat="server" />
<tv:SpinEditControl ID="wceChargePerBackupJob" runat="server" NumberFormat="C" />
<asp:Label ID="lblChargePerBackupGB" runat="server" />
<tv:SpinEditControl ID="wceChargePerBackupGB" runat="server" NumberFormat="C" />

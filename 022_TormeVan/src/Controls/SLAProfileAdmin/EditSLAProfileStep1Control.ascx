<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditSLAProfileStep1Control.cs" Inherits="TormeVan.Controls.SLAProfileAdmin.EditSLAProfileStep1Control" %>
<asp:Label ID="Label1" runat="server" Text="Name" AssociatedControlID="tbName" />
<asp:TextBox ID="tbName" runat="server" />
<asp:CustomValidator ID="nameValidator" runat="server" OnServerValidate="nameValidator_ServerValidate" />
<asp:Label ID="Label2" runat="server" Text="Description" AssociatedControlID="tbDescription" />
<asp:TextBox ID="tbDescription" runat="server" />

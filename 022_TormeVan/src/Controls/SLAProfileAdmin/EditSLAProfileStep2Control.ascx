<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditSLAProfileStep2Control.cs" Inherits="TormeVan.Controls.SLAProfileAdmin.EditSLAProfileStep2Control" %>
<asp:Label ID="Label1" runat="server" Text="Errors that fail the SLA" />
<asp:CheckBox ID="cb01" runat="server" Text="Aborted by user" />
<asp:CheckBox ID="cb02" runat="server" Text="Configuration error" />
<asp:CheckBox ID="cb03" runat="server" Text="Library file busy" />
<asp:CheckBox ID="cb04" runat="server" Text="Backup set corrupt" />
<asp:CheckBox ID="cb05" runat="server" Text="Backup I/O error" />
<asp:CheckBox ID="cb06" runat="server" Text="Library file in use" />
<asp:CheckBox ID="cb07" runat="server" Text="File permission problems" />
<asp:CheckBox ID="cb08" runat="server" Text="Backup file verification error" />
<asp:CheckBox ID="cb09" runat="server" Text="Group error" />
<asp:CheckBox ID="cb10" runat="server" Text="Media unavailable" />
<asp:CheckBox ID="cb11" runat="server" Text="Media I/O error" />
<asp:CheckBox ID="cb12" runat="server" Text="Network problems" />
<asp:CheckBox ID="cb13" runat="server" Text="Software problems" />
<asp:CheckBox ID="cb14" runat="server" Text="Timeout problems" />
<asp:CheckBox ID="cb15" runat="server" Text="Unknown" />
<asp:CheckBox ID="cb16" runat="server" Text="Failure to complete in time" />
<asp:CheckBox ID="cb17" runat="server" Text="Other errors (1)" />
<asp:CheckBox ID="cb18" runat="server" Text="Other errors (2)" />
<asp:CheckBox ID="cb19" runat="server" Text="User errors (3)" />
<asp:CheckBox ID="cb20" runat="server" Text="User errors (4)" />
<asp:CheckBox ID="cb21" runat="server" Text="User errors (5)" />
<asp:CheckBox ID="cb22" runat="server" Text="User errors (6)" />
<asp:CheckBox ID="cb23" runat="server" Text="User errors (7)" />
<asp:CheckBox ID="cb24" runat="server" Text="User errors (8)" />
<asp:CheckBox ID="cbZeroBytes" runat="server" Text="A full backup of zero bytes succeeds" />

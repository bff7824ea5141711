<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="GlobalSqlSettings.ascx.cs" Inherits="TormeVan.Controls.Wizards.GlobalSqlSettings" %>
<asp:Label ID="Label1" runat="server" />
<asp:Literal ID="Literal2" runat="server" />
<asp:TextBox ID="txtSQLserver" runat="server" />
<asp:Label ID="txtSQLserverError" runat="server" />
<asp:Literal ID="Literal3" runat="server" />
<asp:TextBox ID="txtSQLDBname" runat="server" />
<asp:Label ID="lblSQLDBnameError" runat="server" />
<asp:Literal ID="Literal4" runat="server" />
<asp:CheckBox ID="cbSQLWindowsAuth" runat="server" />
<asp:Literal ID="Literal5" runat="server" />
<asp:TextBox ID="txtSQLlogin" runat="server" />
<asp:Literal ID="Literal6" runat="server" />
<asp:TextBox ID="txtSQLPassword" runat="server" TextMode="Password" />
<asp:Literal ID="Literal7" runat="server" />
<asp:TextBox ID="txtSQLTimeout" runat="server" />
<asp:Label ID="lblSQLTimeoutError" runat="server" />
<asp:Literal ID="Literal8" runat="server" />
<tv:SpinEditControl ID="connectionSpinner" runat="server" />
<asp:Label ID="lblSQLConnectionError" runat="server" />
<asp:Label ID="lbUpdatesTitle" runat="server" />
<asp:Label ID="lblAppServerName" runat="server" />
<asp:TextBox ID="txtLogPath" runat="server" />
<asp:DropDownList ID="ddlLogLevel" runat="server">
    <asp:ListItem Value="OFF" /><asp:ListItem Value="INFO" /><asp:ListItem Value="DEBUG" /><asp:ListItem Value="WARN" /><asp:ListItem Value="ERROR" />
</asp:DropDownList>
<asp:TextBox ID="txtPackagePath" runat="server" />
<tv:SpinEditControl ID="txtPackageRetention" runat="server" />
<asp:Label ID="lblError" runat="server" />
<asp:Label ID="lblParameters" runat="server" />
<asp:Literal ID="literalParamName" runat="server" />
<asp:TextBox ID="txtParamName" runat="server" />
<asp:Literal ID="literalParamValue" runat="server" />
<asp:TextBox ID="txtParamValue" runat="server" />
<asp:Literal ID="literalDataCollectionServerZP" runat="server" />
<asp:DropDownList ID="ddlDataCollectionServersZP" runat="server" />
<asp:Button ID="btnAddUpdateZparam" runat="server" OnClick="btnAddUpdateZparam_Click" />
<asp:Literal ID="literalStatus" runat="server" />
<asp:Label ID="lblParamStatus" runat="server" />

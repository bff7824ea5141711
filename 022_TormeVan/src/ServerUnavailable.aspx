<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ServerUnavailable.aspx.cs" Inherits="TormeVan.ServerUnavailable" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Selrifen Enterprise - Server unavailable</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <div id="unsupportedMsg" runat="server"></div>
        <h2 id="HeaderText" runat="server"></h2>
        <asp:Panel ID="SQLsettings" runat="server">
            <asp:Literal ID="Literal1" runat="server" />
            <div><asp:Literal ID="Literal2" runat="server" Text="SQL Server" />
                <asp:TextBox ID="txtSQLserver" runat="server" /> <asp:Label ID="txtSQLserverError" runat="server" /></div>
            <div><asp:Literal ID="Literal3" runat="server" Text="Database" />
                <asp:TextBox ID="txtSQLDBname" runat="server" /> <asp:Label ID="lblSQLDBnameError" runat="server" /></div>
            <div><asp:Literal ID="Literal4" runat="server" Text="Windows authentication" />
                <asp:CheckBox ID="cbSQLWindowsAuth" runat="server" /></div>
            <div><asp:Literal ID="Literal5" runat="server" Text="Login" />
                <asp:TextBox ID="txtSQLlogin" runat="server" /></div>
            <div><asp:Literal ID="Literal6" runat="server" Text="Password" />
                <asp:TextBox ID="txtSQLPassword" runat="server" TextMode="Password" /></div>
            <div><asp:Literal ID="Literal7" runat="server" Text="Timeout" />
                <asp:TextBox ID="txtSQLTimeout" runat="server" /> <asp:Label ID="lblSQLTimeoutError" runat="server" /></div>
            <div><asp:Literal ID="Literal8" runat="server" Text="Connection" />
                <tv:SpinEditControl ID="connectionSpinner" runat="server" /></div>
            <asp:Label ID="lblSQLConnectionError" runat="server" />
            <asp:Button ID="btSave" runat="server" Text="Save" />
            <asp:Label ID="lblSaveMessage" runat="server" />
        </asp:Panel>
    </form>
</body>
</html>

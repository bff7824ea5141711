<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="TormeVan.Login" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Selrifen Enterprise - Log in</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="LegacyReturnHash" runat="server" />
        <div><asp:Label ID="LblInfo" runat="server" /></div>
        <div>
            <asp:Label ID="LblUserCaption" runat="server" AssociatedControlID="TxtUser" Text="User name" />
            <asp:TextBox ID="TxtUser" runat="server" />
        </div>
        <div>
            <asp:Label ID="LblPasswordCaption" runat="server" AssociatedControlID="TxtPassword" Text="Password" />
            <asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" />
        </div>
        <div><asp:Label ID="LblResult" runat="server" /></div>
        <button id="BtnLogin" runat="server" type="submit" onserverclick="BtnLogin_ServerClick">Log in</button>
        <script type="text/javascript">
            document.getElementById('<%= LegacyReturnHash.ClientID %>').value = window.location.hash;
        </script>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Error.aspx.cs" Inherits="TormeVan.Error" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Selrifen Enterprise - Error</title>
</head>
<body>
    <img id="imgLogo" runat="server" alt="" />
    <form id="form1" runat="server">
        <div id="UserText" runat="server"></div>
        <div id="UserDetailText" runat="server"></div>
        <div id="DeveloperText" runat="server"></div>
    </form>
</body>
</html>

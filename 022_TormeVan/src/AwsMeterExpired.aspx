<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AwsMeterExpired.aspx.cs" Inherits="TormeVan.AwsMeterExpired" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Selrifen Enterprise</title>
</head>
<body>
    <img id="imgLogo" runat="server" alt="" />
    <div id="unsupportedMsg" runat="server"></div>
    <div id="meteringMsg" runat="server"></div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SessionTimeout.aspx.cs" Inherits="TormeVan.SessionTimeout" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Selrifen Enterprise - Session timeout</title>
</head>
<body>
    <div id="unsupportedMsg" runat="server"></div>
</body>
</html>

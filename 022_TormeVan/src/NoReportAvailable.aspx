<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Parametrs/NoReportAvailable.aspx.cs" Inherits="TormeVan.Parametrs.NoReportAvailable" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Selrifen Enterprise</title>
</head>
<body>
    <img id="imgLogo" runat="server" alt="" />
    <div id="unsupportedMsg" runat="server"></div>
</body>
</html>

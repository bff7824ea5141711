<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UploadLogoFiles.cs" Inherits="TormeVan.Controls.Wizards.AdminGlobal.UploadLogoFiles" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Selrifen Enterprise - Logos</title>
</head>
<body>
    <form id="UploadLogoForm" runat="server" enctype="multipart/form-data">
        <table>
            <tr><td id="BasicsLabel1" runat="server"></td><td><input type="file" id="fileReportExportLogo" runat="server" /></td></tr>
            <tr><td id="BasicsLabel2" runat="server"></td><td><input type="file" id="fileProductLogo" runat="server" /></td></tr>
            <tr><td></td><td><input type="file" id="customFailureIcon" runat="server" /></td></tr>
        </table>
        <input type="submit" id="btnUploadFile" runat="server" value="Upload" />
    </form>
</body>
</html>

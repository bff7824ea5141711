<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" CodeBehind="FramePage.aspx.cs" Inherits="TormeVan.FramePage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Selrifen Enterprise</title>
</head>
<body>
    <form id="framePageForm" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="updatePanel" runat="server" UpdateMode="Conditional">
            <ContentTemplate>
                <input type="hidden" id="hdnActiveSpaceId" runat="server" />
                <input type="hidden" id="hdnId" runat="server" />
                <input type="hidden" id="hdnAction" runat="server" />
                <input type="hidden" id="hdnReference" runat="server" />
                <input type="hidden" id="hdnHeader" runat="server" />
                <input type="hidden" id="hdnSteps" runat="server" />
                <input type="hidden" id="hdnStepsVisible" runat="server" />
                <input type="hidden" id="hdnWaningMessage" runat="server" />
                <input type="hidden" id="hdnButtonsEnablity" runat="server" />
                <input type="hidden" id="hdnButtonsVisibility" runat="server" />
                <asp:PlaceHolder ID="MainPlaceHolder" runat="server" />
                <asp:Button ID="btSendRequest" runat="server" style="display:none" />
                <asp:Button ID="btResetView" runat="server" style="display:none" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>

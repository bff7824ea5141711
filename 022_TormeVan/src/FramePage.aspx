<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" CodeBehind="FramePage.aspx.cs" Inherits="TormeVan.FramePage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Selrifen Enterprise</title>
</head>
<body>
    <form id="framePageForm" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server">
            <Scripts>
                <asp:ScriptReference Path="node_modules/jquery/dist/jquery.min.js" />
                <asp:ScriptReference Path="node_modules/jquery-ui/dist/jquery-ui.min.js" />
                <asp:ScriptReference Path="node_modules/layout-jquery3/dist/jquery.layout_and_plugins.min.js" />
                <asp:ScriptReference Path="node_modules/vue/dist/vue.global.prod.js" />
                <asp:ScriptReference Path="node_modules/free-jqgrid/dist/jquery.jqgrid.min.js" />
                <asp:ScriptReference Path="node_modules/highcharts/highcharts.js" />
                <asp:ScriptReference Path="Scripts/Selrifen.js" />
                <asp:ScriptReference Path="Scripts/CriteriaControls.js" />
            </Scripts>
        </asp:ScriptManager>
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

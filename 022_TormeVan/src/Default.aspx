<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MainMaster.master" CodeBehind="MainPage.aspx.cs" Inherits="TormeVan.MainPage" %>
<asp:Content ID="HeadContent" ContentPlaceHolderID="ContentPlaceHolderHead" runat="server"></asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="ContentPlaceHolder" runat="server">
    <asp:UpdateProgress ID="updateProgress" runat="server" AssociatedUpdatePanelID="updatePanel"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
    <asp:UpdatePanel ID="updatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <input type="hidden" id="hdnActiveSpaceId" runat="server" />
            <input type="hidden" id="hdnId" runat="server" />
            <input type="hidden" id="hdnAction" runat="server" />
            <input type="hidden" id="hdnReference" runat="server" />
            <input type="hidden" id="screenresolution" runat="server" />
            <asp:PlaceHolder ID="MainPlaceHolder" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <div id="exceptionHolder" runat="server"><span id="exceptionMessage" runat="server"></span></div>
    <iframe id="ifPopup" runat="server"></iframe>
</asp:Content>

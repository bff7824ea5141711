<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Intro.cs" Inherits="TormeVan.Controls.Wizards.Intro" %>
<span id="lblIntro" runat="server"></span>

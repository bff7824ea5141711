<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EmptySpace.ascx.cs" Inherits="TormeVan.Controls.EmptySpace" %>

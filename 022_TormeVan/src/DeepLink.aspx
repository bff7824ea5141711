<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeepLink.aspx.cs" Inherits="TormeVan.DeepLink" %>

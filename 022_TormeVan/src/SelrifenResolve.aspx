<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelrifenResolve.aspx.cs" Inherits="TormeVan.SelrifenResolve" %>

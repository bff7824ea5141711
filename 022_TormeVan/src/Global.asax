<%@ Application Codebehind="Global.asax.cs" Inherits="TormeVan.Global" Language="C#" %>

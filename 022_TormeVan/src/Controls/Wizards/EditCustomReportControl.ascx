<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EditCustomReportControl.ascx.cs" Inherits="TormeVan.Controls.Wizards.EditCustomReportControl" %>
<div id="CriteriaControlContainer" runat="server"></div>
<div id="CustomReportContainer" runat="server"></div>
<asp:Label runat="server" Text="Name" AssociatedControlID="ReportName" />
<asp:TextBox ID="ReportName" runat="server" />
<asp:RadioButtonList ID="accessSettings" runat="server">
<asp:ListItem Value="0" Text="Administrators" />
<asp:ListItem Value="1" Text="Operators" />
<asp:ListItem Value="2" Text="Everyone" />
</asp:RadioButtonList>
<asp:Label runat="server" Text="SQL" AssociatedControlID="ReportSQL" />
<asp:TextBox ID="ReportSQL" runat="server" TextMode="MultiLine" Rows="8" Columns="80" />
<asp:Label runat="server" Text="Sum columns" AssociatedControlID="ReportColumns" />
<asp:TextBox ID="ReportColumns" runat="server" />

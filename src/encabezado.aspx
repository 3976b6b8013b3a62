<%@ Page Language="C#" AutoEventWireup="true" CodeFile="encabezado.aspx.cs" Inherits="encabezado" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Encabezado</title></head>
<body>
    <form id="form1" runat="server">
        <%-- The header's art is missing: a blank placeholder image stands in its place. --%>
        <asp:ImageMap ID="ImageMap1" runat="server" ImageUrl="~/blanco.gif" Width="800" Height="80" HotSpotMode="PostBack" OnClick="ImageMap1_Click">
            <asp:RectangleHotSpot Left="0" Top="0" Right="800" Bottom="80" PostBackValue="Inicio" AlternateText="Inicio" />
        </asp:ImageMap>
    </form>
</body>
</html>

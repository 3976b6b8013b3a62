<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Login1.aspx.cs" Inherits="Login1" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Ingreso</title></head>
<body>
    <form id="form1" runat="server">
        Usuario: <asp:TextBox ID="TexUsuario" runat="server" />
        Contraseña: <asp:TextBox ID="TexContraseña" runat="server" TextMode="Password" />
        <asp:Button ID="BtnConectar" runat="server" Text="Conectar" OnClick="BtnConectar_Click" />
        <asp:Label ID="lblError" runat="server" />
    </form>
</body>
</html>

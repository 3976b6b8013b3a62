<%@ Page Language="C#" AutoEventWireup="true" CodeFile="FrmLogin.aspx.cs" Inherits="FrmLogin" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Perfil</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblError" runat="server" />
        <asp:Button ID="BtnCancelar" runat="server" Text="Cancelar" OnClick="BtnCancelar_Click" />
    </form>
</body>
</html>

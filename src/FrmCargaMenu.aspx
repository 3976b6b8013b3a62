<%@ Page Language="C#" AutoEventWireup="true" CodeFile="FrmCargaMenu.aspx.cs" Inherits="FrmCargaMenu" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Menú</title></head>
<body>
    <form id="form1" runat="server">
        <asp:TreeView ID="TreeView1" runat="server" OnTreeNodePopulate="TreeView1_TreeNodePopulate" />
    </form>
</body>
</html>

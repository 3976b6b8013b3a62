<%@ Page Language="C#" AutoEventWireup="true" CodeFile="FrmTimeUp.aspx.cs" Inherits="FORMS_FrmTimeUp" %>
<!DOCTYPE html>
<html>
<head><title>Sesión terminada</title></head>
<body>La sesión ha terminado. Vuelva a ingresar.</body>
</html>

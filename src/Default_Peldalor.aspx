<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Default_Peldalor.aspx.cs" Inherits="Default_peldalor" %>
<!DOCTYPE html>
<html>
<head><title>Peldalor</title></head>
<body>Peldalor</body>
</html>

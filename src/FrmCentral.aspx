<%@ Page Language="C#" MasterPageFile="~/MPGalnolia.master" AutoEventWireup="true" CodeFile="FrmCentral.aspx.cs" Inherits="FORMS_FrmCentral" Title="Inicio" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">Bienvenido.</asp:Content>

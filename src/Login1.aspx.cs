/*
 * Signs users in against the database. The password is hashed with SHA1 and checked together with
 * the user name by ADM_ValidaUsuario. A matching row yields a 30-minute forms ticket whose user
 * data is the row's CodPerfil, along with the user name in session and a redirect to Default.htm.
 * Any exception is shown as its message in lblError.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.DirectoryServices;
using System.Data.SqlClient;

public partial class Login1 : System.Web.UI.Page
{
    WebServiceSQL wsc = new WebServiceSQL();
    DataSet dsUsuario = new DataSet();
    Auxiliar Aux = new Auxiliar();
    protected void Page_Load(object sender, EventArgs e)
    {
        TexUsuario.Focus();
    }
    protected void BtnConectar_Click(object sender, EventArgs e)
    {
        try
        {
            // The trimmed password is turned into an uppercase hexadecimal SHA1 string, and the
            // procedure receives that string instead of the plain text.
            string passHash = FormsAuthentication.HashPasswordForStoringInConfigFile(TexContraseña.Text.Trim(), "SHA1");
            string usuario = TexUsuario.Text.Trim();
            lblError.Text = "";
            // Two parameter slots are allocated and filled at positions 0 and 1.
            wsc.creaParameter(2);
            wsc.AdicionaParametroCadena("@IdUsuario", usuario, 0);
            wsc.AdicionaParametroCadena("@Clave", passHash, 1);
            dsUsuario = wsc.Consultar("ADM_ValidaUsuario", "Usuario", "sqlVen");
            if (dsUsuario.Tables["Usuario"].Rows.Count == 0)
            {
                lblError.Text = Resources.Recursos.NoConexion;
            }
            else
            {
                // CodPerfil becomes the ticket's user data, which Default.aspx converts to the
                // numeric profile code for its menu.
                FormsAuthenticationTicket tkt = new FormsAuthenticationTicket(1, usuario, DateTime.Now, DateTime.Now.AddMinutes(30), false, dsUsuario.Tables["Usuario"].Rows[0]["CodPerfil"].ToString(), FormsAuthentication.FormsCookiePath);
                string cookiestr = FormsAuthentication.Encrypt(tkt);
                HttpCookie ck = new HttpCookie(FormsAuthentication.FormsCookieName, cookiestr);
                Response.Cookies.Add(ck);
                Session["Usuario"] = usuario;
                Application["ReportesURL"] = "http://localhost/ReportServer/";
                Response.Redirect("~/Default.htm");
            }
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message;
        }
    }
}

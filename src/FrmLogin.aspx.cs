/*
 * On first load, checks whether the current identity has a profile in the database. If
 * ADM_ValidaPerfilUsuario returns any row, the user is sent to Default.htm; otherwise an error
 * label names the account and asks for a support request.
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

public partial class FrmLogin : System.Web.UI.Page
{
    WebServiceSQL wsc = new WebServiceSQL();
    DataSet dsUsuario = new DataSet();
    Auxiliar Aux= new Auxiliar();
    string  usuario = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            usuario = User.Identity.Name;
            wsc.creaParameter(1);
            wsc.AdicionaParametroCadena("@IdUsuario", usuario, 0);
            dsUsuario = wsc.Consultar("ADM_ValidaPerfilUsuario", "Usuario", "sqlVen");
            cargaMenu(dsUsuario.Tables["Usuario"].Rows.Count > 0);
        }
    }
    /// <summary>
    /// pasa is true when the profile query returned at least one row.
    /// </summary>
    private void cargaMenu(bool pasa)
    {
            if (pasa == true)
            {
                Response.Redirect("~/Default.htm");
            }
            else
            {
                lblError.Text = "NO EXISTE UN PERFIL CREADO PARA SU USUARIO (" + usuario + "). FAVOR HACER LA SOLICITUD EN LA PAGINA DE SOPORTE TECNICO";
            }
    }
    protected void BtnCancelar_Click(object sender, EventArgs e)
    {
        // The cancel button only shows the current identity name in the error label.
        lblError.Text = User.Identity.Name;
    }
}

/*
 * Builds the navigation tree on first load from the menu rows assigned to the signed-in user name.
 * It first looks up the user's profile code and keeps it in Session["Nivel"], and copies the
 * report server address from appSettings into application state. It also stores the ticket's name
 * and user data in session. Root rows (MenuId equal to PadreId) go into TreeView1, and AddMenuItem
 * recursively hangs their children below them using the same URL and target rules at every level.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.DirectoryServices;
using System.Data.SqlClient;

public partial class FrmCargaMenu : System.Web.UI.Page
{
    string Usuario = "";
    WebServiceSQL wsc = new WebServiceSQL();
    DataSet dsCombo = new DataSet();
    DataSet dsUsuario = new DataSet();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            wsc.creaParameter(1);
            wsc.AdicionaParametroCadena("@IdUsuario", User.Identity.Name, 0);
            dsUsuario = wsc.Consultar("ADM_ValidaPerfilUsuario", "Usuario", "sqlVen");
            if (dsUsuario.Tables["Usuario"].Rows.Count > 0)
            {
                // Session["Nivel"] is set only when the profile lookup returns a row; otherwise it
                // keeps any earlier value or stays null.
                Session["Nivel"] = dsUsuario.Tables["Usuario"].Rows[0]["CodPerfil"].ToString();
            }

            Application["ReportesURL"] = System.Configuration.ConfigurationManager.AppSettings["ServidorReportes"];
            string theCookieName = FormsAuthentication.FormsCookieName;
            // The page expects to be reached after sign-in, since the forms cookie's Value is read
            // without a null check.
            HttpCookie authCookie = Context.Request.Cookies[theCookieName];
            // The ticket carries the profile as its user data.
            FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(authCookie.Value);

            Usuario = ticket.Name;
            Session["Usuario"] = Usuario ;

            string nivelUsuario = ticket.UserData;
            Session["Perfil"] = nivelUsuario;

            wsc.creaParameter(1);
            wsc.AdicionaParametroCadena("@Usuario", Usuario, 0);
            // Unlike Default, the menu rows are selected by user name rather than by profile code.
            dsCombo = wsc.Consultar("ADM_CargaMenu", "MenuItem", "sqlven");
            if (dsCombo.Tables["MenuItem"].Rows.Count > 0)
            {
                foreach (DataRow r in dsCombo.Tables["MenuItem"].Rows)
                {
                    if ((r["MenuId"].ToString() == r["PadreId"].ToString()))
                    {
                        var tNode = new TreeNode();
                        tNode.Text = r["Descripcion"].ToString();
                        tNode.Value = r["MenuId"].ToString();

                        // An empty URL stays empty so the node has no link. Any other URL is
                        // trimmed and gets the trimmed user name as a usuario parameter, e.g.
                        // "Rep.aspx " and "u1" give "Rep.aspx?usuario=u1".
                        if (String.IsNullOrEmpty(r["Url"].ToString()))
                            tNode.NavigateUrl = r["Url"].ToString();
                        else
                            tNode.NavigateUrl = r["Url"].ToString().Trim() + "?usuario=" + Session["Usuario"].ToString().Trim();


                        // Menu items 26 and 29 open in a new window; every other item loads into
                        // the "main" frame.
                        if (((r["MenuId"].ToString() == "26") || (r["MenuId"].ToString() == "29")))
                        {
                            tNode.Target = "_blank";
                        }
                        else
                        {
                            tNode.Target = "main";
                        }
                      
                        if ((r["MenuId"].ToString() == "1"))
                            tNode.Expanded = false;
                        else
                            tNode.Expanded = false;
                        tNode.SelectAction = TreeNodeSelectAction.Expand;
                        TreeView1.Nodes.Add(tNode);
                        AddMenuItem(tNode, dsCombo);
                    }

                }
            }
        }
    }
    protected void TreeView1_TreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
    }
    /// <summary>
    /// Recursive child builder: each call scans all rows for those whose PadreId equals
    /// newNode.Value and that are not self-parented. It applies the same URL and target rules as
    /// the roots, then descends into each child. A parent cycle among non-root rows would recurse
    /// without end.
    /// </summary>
    private void AddMenuItem(TreeNode newNode, DataSet dsCombo)
    {
        TreeNode dynNode;
        foreach (DataRow r in dsCombo.Tables["MenuItem"].Rows)
        {


            if (((r["PadreId"].ToString() == newNode.Value) && (r["MenuId"].ToString() != r["PadreId"].ToString())))
            {
                dynNode = new TreeNode();
                dynNode.Value = r["MenuId"].ToString();
                dynNode.Text = r["Descripcion"].ToString();

                if (String.IsNullOrEmpty(r["Url"].ToString()))
                    dynNode.NavigateUrl = r["Url"].ToString();
                else
                    dynNode.NavigateUrl = r["Url"].ToString().Trim() + "?usuario=" + Session["Usuario"].ToString().Trim();
                

                if (((r["MenuId"].ToString() == "26") || (r["MenuId"].ToString() == "29")))
                {
                    dynNode.Target = "_blank";
                }
                else
                {
                    dynNode.Target = "main";
                }

                dynNode.Expanded = false;
                newNode.ChildNodes.Add(dynNode);
                dynNode.SelectAction = TreeNodeSelectAction.Expand;
                AddMenuItem(dynNode, dsCombo);
            }
        }
    }
}

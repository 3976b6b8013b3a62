/*
 * Builds a navigation tree for the signed-in user on first load. It reads the forms-authentication
 * cookie, takes the profile code from the ticket's user data and stores it in session along with
 * the user name, then asks the data service for that profile's menu rows. Rows whose MenuId equals
 * their PadreId become root nodes. AddMenuItem then attaches their descendants recursively from
 * the same DataSet, and each node opens its URL in the frame named "main".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;

public partial class _Default : System.Web.UI.Page
{
    string nivelUsuario="";
    WebServiceSQL wsc = new WebServiceSQL();
    DataSet dsCombo = new DataSet();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The session expires after ten idle minutes, and FrmTimeUp derives its refresh delay
            // from this value.
            Session.Timeout = 10;
            Application["ReportesURL"] = "http://reports.corp.example/ReportServer?/";
            string theCookieName = FormsAuthentication.FormsCookieName;
            HttpCookie authCookie = Context.Request.Cookies[theCookieName];
            // The ticket carries the profile as its user data.
            FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(authCookie.Value);
 
            nivelUsuario = ticket.UserData;
            Session["Perfil"] = nivelUsuario;
            Session["Usuario"] = ticket.Name;

            wsc.creaParameter(1);
            // The ticket's user data must be numeric text, because Convert.ToInt32 throws on
            // anything else and nothing here catches it.
            wsc.AdicionaParametroEntero("@CodPerfil", Convert.ToInt32(nivelUsuario),0);
            dsCombo = wsc.Consultar("ADM_Llenamenu", "MenuItem", "sqlVen");
            if (dsCombo.Tables["MenuItem"].Rows.Count > 0)
            {
                foreach (DataRow r in dsCombo.Tables["MenuItem"].Rows)
                {
                  if ((r["MenuId"].ToString() == r["PadreId"].ToString()))
                  {
                      var tNode = new TreeNode();
                        tNode.Text = r["Descripcion"].ToString();
                        tNode.Value = r["MenuId"].ToString();
                        // Links under parent 2000 get the user name appended as a bare query
                        // string, e.g. Url "Rep.aspx" and user "u1" give "Rep.aspx?u1".
                        if (r["PadreId"].ToString() != "2000")
                          tNode.NavigateUrl=r["Url"].ToString();
                        else
                            tNode.NavigateUrl = r["Url"].ToString() + "?" + Session["Usuario"].ToString();

                        tNode.Target  = "main";
                        if ((r["MenuId"].ToString() == "1"))
                           tNode.Expanded = false;
                        else
                            tNode.Expanded = false;
                    tNode.SelectAction=TreeNodeSelectAction.Expand;
                    TreeView1.Nodes.Add(tNode);
                    // Children are attached right after their root is added, so each root's
                    // subtree is complete before the next root row is read.
                    AddMenuItem(tNode,dsCombo);
                  }

                }
               }
            }
   }
    protected void TreeView1_TreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
    }
    /// <summary>
    /// Scans every row for children of newNode, meaning rows whose PadreId equals the node's Value,
    /// skips self-parented roots, and recurses into each child found. Parent links must form a
    /// tree, since a cycle among two or more rows would recurse without end.
    /// </summary>
    private void AddMenuItem(TreeNode newNode,DataSet dsCombo)
    {
      TreeNode dynNode; 
      foreach (DataRow r in dsCombo.Tables["MenuItem"].Rows)
      {
       
          if (((r["PadreId"].ToString() == newNode.Value) & (r["MenuId"].ToString() != r["PadreId"].ToString())))
            {
              dynNode = new TreeNode();
              dynNode.Value = r["MenuId"].ToString();
              dynNode.Text = r["Descripcion"].ToString();
                if (r["PadreId"].ToString() != "2000")
                    dynNode.NavigateUrl = r["Url"].ToString();
                else
                    dynNode.NavigateUrl = r["Url"].ToString() + "?" + Session["Usuario"].ToString();

                dynNode.Target = "main";
              dynNode.Expanded=false;
              newNode.ChildNodes.Add(dynNode);
              dynNode.SelectAction = TreeNodeSelectAction.Expand;
              /*Recursividad*/
              AddMenuItem(dynNode,dsCombo);
            }
        }
    }
}

/*
 * Makes the browser reload the page five seconds after the session would expire, and sends any
 * visitor without a session user to Login.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class FORMS_FrmTimeUp : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The delay is in seconds, e.g. a 10-minute timeout gives 605; the reload then finds an
        // expired session and redirects.
        Response.AddHeader("Refresh", Convert.ToString((Session.Timeout * 60) + 5));

        if (Session["Usuario"] == null)
        {
            Response.Redirect("~/Login.aspx");
        }
    }
}

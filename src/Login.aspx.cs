/*
 * Signs users in against Active Directory. The button handler builds an LDAP path, and
 * LdapAuthentication binds with the typed domain credentials and derives a profile from the user's
 * directory entry. On success the page issues a forms-authentication cookie, fills the session and
 * redirects to Default.htm. Any failure in the bind or search shows up as a generic message in
 * lblError.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.DirectoryServices;

using System.Data.SqlClient;

public partial class Login : System.Web.UI.Page
{
   
    WebServiceSQL wsc = new WebServiceSQL();
    DataSet dsUsuario = new DataSet();
    protected void Page_Load(object sender, EventArgs e)
    {
        TexUsuario.Focus();
      
    }

    public  string CadenaLDAP()
    {
        DirectoryEntry d=  new DirectoryEntry("LDAP://dc1.corp.example/DC=corp,DC=example");
        string ruta="";
        using (d)
        {
            string PRINCIPAL = "DC=corp,DC=example";
            string server = "dc2.corp.example";
            ruta = string.Format("LDAP://{0}/{1}", server, PRINCIPAL);
           
        }

        return ruta;
    }

    protected  void BtnConectar_Click(object sender, EventArgs e)
    {
        string group = ""; 
        string _path = CadenaLDAP();

        var oLogin = new LdapAuthentication(_path);
        try
        {
            var Nombre = TexUsuario.Text;
            var Contraseña = TexContraseña.Text;
            // IsAuthenticated returns "N" when no account matches the name and throws when the
            // bind fails, which the catch below turns into a message.
            group = oLogin.IsAuthenticated("CORP.EXAMPLE", Nombre, Contraseña);
            if (group != "N")
        
            {
                FormsAuthentication.RedirectFromLoginPage(Nombre, false);

                // The ticket is valid for 30 minutes, is not persistent, and carries "1" as user
                // data, which Default.aspx reads as the profile code.
                FormsAuthenticationTicket tkt = new FormsAuthenticationTicket(1, Nombre, DateTime.Now, DateTime.Now.AddMinutes(30), false, "1", FormsAuthentication.FormsCookiePath);
                string cookiestr = FormsAuthentication.Encrypt(tkt);
                HttpCookie ck = new HttpCookie(FormsAuthentication.FormsCookieName, cookiestr);
                Response.Cookies.Add(ck);
                /*direcciona al menu principal*/
                Session["Usuario"] = Nombre;
                Session["Perfil"] = group;
                // DATOS PARA INFORMES

                Application["ReportesURL"] = "http://localhost/ReportServer/";
                Response.Redirect("~/Default.htm");
           
            }
            else
            {

              lblError.Text = "Autenticación errada. Verifique Usuario y Clave";
            }
        }

        catch (Exception ex)
        {
            lblError.Text = "Error de autenticación. Nombre de usuario desconocido o contraseña incorrecta ";
        }

    }

    #region Nested type: LdapAuthentication
    /// <summary>
    /// Holds the LDAP path and the last derived profile. IsAuthenticated overwrites _path with the
    /// found entry's path, so a second call on the same instance binds to that entry rather than to
    /// the original base path.
    /// </summary>
    public class LdapAuthentication
    {
        private string _filterAttribute;
        private string _path;
        public string Perfil = string.Empty;
        private string[] InfoPath;
        public LdapAuthentication(string path)
        {
            _path = path;

        }

        /// <summary>
        /// Replaces backslash, asterisk, parentheses and NUL with their backslash-hex forms so the
        /// user name is matched literally inside the filter. Backslash is replaced first so that
        /// later escapes are not escaped again, and null is returned unchanged.
        /// </summary>
        private static string EscapeLdapFilter(string value)
        {
            if (value == null)
                return value;
            return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }

        public string IsAuthenticated(string domain, string username, string pwd)
        {


            string domainAndUsername = domain + @"\" + username;
            DirectoryEntry entry = new DirectoryEntry(_path, domainAndUsername, pwd);

            try
            {
                //Bind to the native AdsObject to force authentication.
                Object obj = entry.NativeObject;

                var search = new DirectorySearcher(entry);

                search.Filter = "(SAMAccountName=" + EscapeLdapFilter(username) + ")";
                search.PropertiesToLoad.Add("cn");
                var result = search.FindOne();

                if (result == null)
                {
               
                    Perfil = "N";
                }
                else
                {
                   
                    _path = result.Path;
              
                    InfoPath = result.Path.Split(',');
                    Perfil = InfoPath[2];

                    int inicio = Perfil.IndexOf('=') + 1;
                    int length = Perfil.Length - inicio;
                    Perfil =  Perfil.Substring(inicio, length);

                    _filterAttribute = (String)result.Properties["cn"][0];

                    search.Filter = "(SAMAccountName=" + EscapeLdapFilter(username) + ")";
                    //busca propiedades
                    search.PropertiesToLoad.Add("memberOf");
                    result = search.FindOne();
                    var arrGroupNames = new StringBuilder();
                    var numProperties = result.Properties["memberOf"].Count;

                    for (int i = 0; i < numProperties; i++)
                    {
                        //iteracion todos los grupos del active directory
                        string value = (String)result.Properties["memberOf"][i];
                        // Each memberOf value yields the text between its first '=' and its first
                        // ',', e.g. "CN=Grp1,OU=G" gives equalsIndex 2 and commaIndex 7, so
                        // Substring(3, 4) returns "Grp1". A value without '=' makes the method
                        // return null.
                        int equalsIndex = value.IndexOf("=", 1);
                        int commaIndex = value.IndexOf(",", 1);
                        if (-1 == equalsIndex)
                            return null;
                        arrGroupNames.Append(value.Substring((equalsIndex + 1), (commaIndex - equalsIndex) - 1));
                        arrGroupNames.Append("|");
                    }

                }
            }
            catch (Exception ex)
            {
                // Any directory error, including a rejected bind, is replaced by this plain
                // exception.
                throw new Exception("Error authenticating user. ");
            }
            finally
            {
                // The entry is disposed on every exit, including the early null return.
                entry.Dispose();
            }
            return Perfil;
        }

       

    }

    #endregion

}

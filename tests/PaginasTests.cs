/*
 * Each test signs in through Ingresado and then fetches pages with the cookies that sign-in left.
 * Several tests then drop the session cookie with OlvidarSesion and fetch again. The menus must
 * still be built for the same user from the forms ticket alone, while FrmTimeUp instead sends the
 * browser to Login.aspx.
 */
using System.Net;
using Xunit;

// Menus, frameset and the pages behind a sign-in.
public class PaginasTests
{
    /// <summary>
    /// Checking the redirect here makes a failed sign-in fail the test at once, not at a later page
    /// assertion.
    /// </summary>
    static Navegador Ingresado(string pagina, string usuario, string clave)
    {
        var navegador = new Navegador();
        navegador.Ingresar(pagina, usuario, clave);
        Assert.Equal("/Default.htm", navegador.Destino);
        return navegador;
    }

    [Fact]
    public void FrmCargaMenuMuestraElMenuDelUsuario()
    {
        var navegador = Ingresado("Login.aspx", "jperez", "Clave2026");
        string menu = navegador.Get("FrmCargaMenu.aspx");
        // TreeView1_0_0_0: a grandchild of the first root.
        Assert.Contains("id=\"TreeView1_0_0_0_txt\" class=\"TreeView1_0\" href=\"FrmTimeUp.aspx?usuario=jperez\" target=\"main\"", menu);
        Assert.Contains("href=\"Default_Peldalor.aspx?usuario=jperez\" target=\"_blank\"", menu);
        // FrmCargaMenu must not carry the encabezado.aspx link that Default.aspx shows the Login1
        // admin.
        Assert.DoesNotContain("encabezado.aspx", menu);
        navegador.OlvidarSesion();
        Assert.Contains("href=\"Default_Peldalor.aspx?usuario=jperez\"", navegador.Get("FrmCargaMenu.aspx"));
    }

    [Fact]
    public void DefaultMuestraElMenuDelPerfil()
    {
        var navegador = Ingresado("Login1.aspx", "admin", "Admin2026");
        string menu = navegador.Get("Default.aspx");
        Assert.Contains("href=\"encabezado.aspx?admin\" target=\"main\"", menu);
        Assert.Contains("href=\"FrmLogin.aspx\" target=\"main\"", menu);
        navegador.OlvidarSesion();
        Assert.Contains("href=\"encabezado.aspx?admin\"", navegador.Get("Default.aspx"));
    }

    [Fact]
    public void FrmLoginConPerfilVaAlMarco()
    {
        var navegador = Ingresado("Login.aspx", "jperez", "Clave2026");
        navegador.Get("FrmLogin.aspx");
        Assert.Equal("/Default.htm", navegador.Destino);
    }

    [Fact]
    public void FrmLoginSinPerfilLoDiceYCancelarMuestraElUsuario()
    {
        // mgomez signs in through Login.aspx but has no profile, so FrmLogin answers with the
        // message instead of redirecting. Cancelar then shows the user name in lblError.
        var navegador = Ingresado("Login.aspx", "mgomez", "Clave2027");
        Assert.Contains("NO EXISTE UN PERFIL CREADO PARA SU USUARIO (mgomez)", navegador.Get("FrmLogin.aspx"));
        Assert.Contains("<span id=\"lblError\">mgomez</span>", navegador.PostBack("FrmLogin.aspx", ("BtnCancelar", "Cancelar")));
    }

    [Fact]
    public void FrmTimeUpRefrescaAlTerminarLaSesion()
    {
        var navegador = Ingresado("Login1.aspx", "admin", "Admin2026");
        navegador.Get("FrmTimeUp.aspx");
        Assert.Equal("1205", navegador.Respuesta.Headers.GetValues("Refresh").Single());
        navegador.OlvidarSesion();
        navegador.Get("FrmTimeUp.aspx");
        // Without the session, FrmTimeUp redirects to a bare /Login.aspx, with no ReturnUrl as in
        // the forms redirect that IngresoTests checks.
        Assert.Equal("/Login.aspx", navegador.Destino);
    }

    [Fact]
    public void LasDemasPaginasResponden()
    {
        var navegador = Ingresado("Login1.aspx", "admin", "Admin2026");
        Assert.Contains("<frame src=\"FrmCentral.aspx\" name=\"main\">", navegador.Get("Default.htm"));
        Assert.Contains("Bienvenido.", navegador.Get("FrmCentral.aspx"));
        Assert.Contains("Peldalor", navegador.Get("Default_Peldalor.aspx"));
        // The event fields make ASP.NET raise ImageMap1's post-back with argument 0. The page must
        // render again with status 200 rather than redirect.
        Assert.Contains("ImageMap1", navegador.PostBack("encabezado.aspx", ("__EVENTTARGET", "ImageMap1"), ("__EVENTARGUMENT", "0")));
        Assert.Equal(HttpStatusCode.OK, navegador.Respuesta.StatusCode);
    }
}

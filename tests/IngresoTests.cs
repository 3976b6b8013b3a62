/*
 * Each test uses a fresh Navegador, so no cookie carries over. A wrong password must return the
 * page's error text, and the right one a redirect to /Default.htm with the .MONOAUTH cookie. A
 * page asked for anonymously must redirect to Login.aspx.
 */
using Xunit;

// The two sign-in pages and the forms authentication around them.
public class IngresoTests
{
    [Theory]
    [InlineData("Login1.aspx", "admin", "Admin2026", "Usuario o contraseña incorrectos.")]
    [InlineData("Login.aspx", "jperez", "Clave2026", "Error de autenticación")]
    public void ConLaClaveVaAlMarcoYSinEllaAvisa(string pagina, string usuario, string clave, string aviso)
    {
        var navegador = new Navegador();
        // "otra" differs from both real passwords, so this first attempt fails.
        Assert.Contains(aviso, navegador.Ingresar(pagina, usuario, "otra"));
        navegador.Ingresar(pagina, usuario, clave);
        Assert.Equal("/Default.htm", navegador.Destino);
        Assert.Contains(navegador.Respuesta.Headers.GetValues("Set-Cookie"), c => c.StartsWith(".MONOAUTH="));
    }

    [Fact]
    public void SinIngresoLasPaginasVanALogin()
    {
        var navegador = new Navegador();
        navegador.Get("FrmCentral.aspx");
        Assert.StartsWith("/Login.aspx?ReturnUrl=", navegador.Destino);
    }
}

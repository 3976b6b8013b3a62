/*
 * One HttpClient shares a CookieContainer with its handler, so the session and forms cookies a
 * response sets go out with later requests. Tests read Destino from the Location header instead of
 * landing on the next page. PostBack first GETs the page to collect its hidden fields, then posts
 * them back with the given fields added or overriding.
 */
using System.Net;
using System.Text.RegularExpressions;

// A browser of the site that start.sh started: keeps cookies, follows no redirect, posts ASP.NET's hidden fields back.
public class Navegador
{
    readonly CookieContainer galletas = new CookieContainer();
    readonly HttpClient cliente;
    public HttpResponseMessage Respuesta = null!;

    public Navegador() => cliente = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = galletas })
    {
        BaseAddress = new Uri("http://127.0.0.1:8080/")
    };

    // The session ends while the forms ticket stays valid.
    public void OlvidarSesion()
    {
        // Only ASP.NET_SessionId is marked expired, so the container drops it while .MONOAUTH is
        // still sent.
        foreach (Cookie galleta in galletas.GetAllCookies())
            galleta.Expired |= galleta.Name == "ASP.NET_SessionId";
    }

    public string Get(string pagina) => Leer(cliente.GetAsync(pagina));

    public string PostBack(string pagina, params (string Nombre, string Valor)[] campos)
    {
        var valores = Regex.Matches(Get(pagina), "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        foreach (var campo in campos)
            valores[campo.Nombre] = campo.Valor;
        return Leer(cliente.PostAsync(pagina, new FormUrlEncodedContent(valores)));
    }

    public string Ingresar(string pagina, string usuario, string clave) =>
        PostBack(pagina, ("TexUsuario", usuario), ("TexContraseña", clave), ("BtnConectar", "Conectar"));

    /// <summary>
    /// Empty when the last response carried no Location header, that is, when it was not a
    /// redirect.
    /// </summary>
    public string Destino => Respuesta.Headers.Location?.OriginalString ?? "";

    string Leer(Task<HttpResponseMessage> peticion)
    {
        // Blocking on Result keeps the helper synchronous. Respuesta holds the last response for
        // Destino and the header checks.
        Respuesta = peticion.Result;
        return Respuesta.Content.ReadAsStringAsync().Result;
    }
}

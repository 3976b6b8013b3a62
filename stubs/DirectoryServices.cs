// Stand-in for the company directory (a sign-in service), not the real System.DirectoryServices: it holds only
// what Login.aspx.cs calls and contacts no host. Its accounts are in the file that the variable DIRECTORIO names
// (stubs/directorio.txt): one a line, sAMAccountName;password;DN;memberOf, the groups separated by |.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.DirectoryServices
{
    public class DirectoryEntry : IDisposable
    {
        string usuario, clave;
        public string Path { get; private set; }
        public DirectoryEntry(string path) { Path = path; }
        public DirectoryEntry(string path, string username, string password) { Path = path; usuario = username; clave = password; }
        public void Dispose() { }

        // Binds: DOMAIN\user and password must match an account of the directory.
        public object NativeObject
        {
            get
            {
                int barra = usuario == null ? -1 : usuario.IndexOf('\\');
                string[] cuenta = barra < 1 ? null : Buscar(usuario.Substring(barra + 1));
                if (cuenta == null || cuenta[1] != clave)
                    throw new Exception("Logon failure: unknown user name or bad password.");
                return this;
            }
        }

        internal string Servidor() { return Path.Substring(0, Path.IndexOf('/', "LDAP://".Length) + 1); }

        internal static string[] Buscar(string cuenta)
        {
            return File.ReadAllLines(Environment.GetEnvironmentVariable("DIRECTORIO")).Select(l => l.Split(';'))
                .FirstOrDefault(c => c.Length == 4 && string.Equals(c[0], cuenta, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class DirectorySearcher
    {
        DirectoryEntry raiz;
        public string Filter { get; set; }
        public List<string> PropertiesToLoad { get; private set; }
        public DirectorySearcher(DirectoryEntry searchRoot) { raiz = searchRoot; PropertiesToLoad = new List<string>(); }

        // Filter is (sAMAccountName=name): that account with the properties asked for, else null.
        public SearchResult FindOne()
        {
            string[] cuenta = DirectoryEntry.Buscar(Filter.Substring(Filter.IndexOf('=') + 1).TrimEnd(')'));
            if (cuenta == null)
                return null;
            var resultado = new SearchResult { Path = raiz.Servidor() + cuenta[2] };
            var valores = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
            {
                { "cn", new[] { cuenta[2].Substring(3, cuenta[2].IndexOf(',') - 3) } },
                { "memberOf", cuenta[3].Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries) }
            };
            foreach (string propiedad in PropertiesToLoad.Where(valores.ContainsKey))
                resultado.Properties[propiedad] = valores[propiedad].ToList<object>();
            return resultado;
        }
    }

    public class SearchResult
    {
        public string Path { get; internal set; }
        public Dictionary<string, List<object>> Properties { get; } = new Dictionary<string, List<object>>(StringComparer.OrdinalIgnoreCase);
    }
}

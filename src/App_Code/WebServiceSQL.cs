using System.Configuration;
using System.Data;
using MySqlConnector;

// Data access of the pages: runs a stored procedure with the parameters set beforehand.
public class WebServiceSQL
{
    MySqlParameter[] parametros;

    public void creaParameter(int cantidad)
    {
        parametros = new MySqlParameter[cantidad];
    }
    public void AdicionaParametroCadena(string nombre, string valor, int indice)
    {
        parametros[indice] = new MySqlParameter(nombre, MySqlDbType.VarChar) { Value = valor };
    }
    public void AdicionaParametroEntero(string nombre, int valor, int indice)
    {
        parametros[indice] = new MySqlParameter(nombre, MySqlDbType.Int32) { Value = valor };
    }
    // The rows of the procedure, as table "tabla" of the DataSet, on connection string "conexion".
    public DataSet Consultar(string procedimiento, string tabla, string conexion)
    {
        DataSet ds = new DataSet();
        using (MySqlConnection cn = new MySqlConnection(ConfigurationManager.ConnectionStrings[conexion].ConnectionString))
        using (MySqlCommand cmd = new MySqlCommand(procedimiento, cn))
        {
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddRange(parametros);
            new MySqlDataAdapter(cmd).Fill(ds, tabla);
        }
        return ds;
    }
}

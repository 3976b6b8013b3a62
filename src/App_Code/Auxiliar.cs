// Helper that FrmLogin and Login1 create; they call nothing on it.
public class Auxiliar
{
}

// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Classes
{
    /// <summary>
    /// Base message of a code and text; response classes hold arrays of it.
    /// </summary>
    public class MensajeServicio
    {
        public int codigo;

        public string descripcion;
    }
}

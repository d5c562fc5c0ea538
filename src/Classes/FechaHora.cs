// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Classes
{
    public class FechaHora
    {
        public string fechaHora;
    }
}

// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Classes
{
    /// <summary>
    /// Point-of-sale row in which all three values, codes included, are kept as strings.
    /// </summary>
    public class PuntoVenta
    {
        public string codigoPuntoVenta;

        public string nombrePuntoVenta;

        public string tipoPuntoVenta;
    }
}

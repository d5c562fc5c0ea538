// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Classes
{
    /// <summary>
    /// Product row in which codigoProducto is a long, while codigoActividad and nandina stay text.
    /// </summary>
    public class ProductosDto
    {
        public string codigoActividad;

        public long codigoProducto;

        public string descripcionProducto;

        public string nandina;
    }
}

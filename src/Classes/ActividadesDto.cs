// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Classes
{
    /// <summary>
    /// Plain data holder for one activity row, with no methods.
    /// </summary>
    public class ActividadesDto
    {
        public string codigoCaeb;

        public string descripcion;

        public string tipoActividad;
    }
}

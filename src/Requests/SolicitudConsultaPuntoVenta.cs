using System.Xml.Serialization;
// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Requests
{
    /// <summary>
    ///     parametro necesario para solicitar los puntos de venta para la sucursal
    /// </summary>
    public class SolicitudConsultaPuntoVenta : Solicitud
    {
        /// <summary>
        /// Fields of the request for the list of points of sale of a branch.
        /// </summary>
        public int codigoAmbiente;

        public string codigoSistema;
        public int codigoSucursal;

        public string cuis;

        public string nit;
    }
}

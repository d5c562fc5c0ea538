/*
 * Request to register a point of sale, carrying identifying codes plus its type, name and
 * description; with no XmlRoot, the XML root is named after the class.
 */
using System.Xml.Serialization;
using LibreriaConexion.conexiones;
// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Requests
{
    public class SolicitudRegistroPuntoVenta : Solicitud
    {
        public int codigoAmbiente;

        public int codigoModalidad;

        /// <summary>
        ///     codido del sistema de facturacion
        /// </summary>
        public string codigoSistema;

        public int codigoSucursal;
        public int codigoTipoPuntoVenta;

        public string cuis;
        public string descripcion;

        public string nit;

        public string nombrePuntoVenta;
    }
}

using System.Xml.Serialization;
// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Requests
{
    public class SolicitudCierrePuntoVenta : Solicitud
    {
        /// <summary>
        /// Elements are serialized in declaration order: the fields first, then the nit property.
        /// </summary>
        public int codigoAmbiente;

        /// <summary>
        ///     campo necesario en caso de que el sistema tenga más de un punto de venta
        /// </summary>
        public int codigoPuntoVenta;

        /// <summary>
        ///     codido del sistema de facturacion
        /// </summary>
        public string codigoSistema;

        public int codigoSucursal;


        public string cuis;

        /// <summary>
        ///     campo para validar con el nit del contribuyente
        /// </summary>
        public string nit { get; set; }
    }
}

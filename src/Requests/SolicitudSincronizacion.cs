using System.Xml.Serialization;
// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Requests
{
    /// <summary>
    ///     solicitud del tipo sincronizacion
    /// </summary>
    [XmlRoot("SolicitudSincronizacion", Namespace = "")]
    public class SolicitudSincronizacion : Solicitud
    {
        /// <summary>
        /// The sync request has no modality field, unlike the code requests.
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

        /// <summary>
        ///     codigo de autenticacion entregada por el servicio de operaciones
        /// </summary>
        public string cuis;

        /// <summary>
        ///     campo para validar con el nit del contribuyente
        /// </summary>
        public string nit;
    }
}

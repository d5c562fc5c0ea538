using System.Xml.Serialization;
// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Requests
{
    public class SolicitudConsultaEvento : Solicitud
    {
        /// <summary>
        ///     codigo del ambiente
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

        public string cufd;

        public string cuis;
        /// <summary>
        /// This is sent as the caller gives it; no date format is applied here.
        /// </summary>
        public string fechaEvento;

        /// <summary>
        ///     campo para validar con el nit del contribuyente
        /// </summary>
        public string nit { get; set; }
    }
}

using System.Xml.Serialization;
using LibreriaConexion.conexiones;

namespace LibreriaConexion.Requests
{
    /// <summary>
    ///     solicitud del servicio de consulta de la factura
    /// </summary>
    public class SolicitudServicioVerificacionEstadoFactura : Solicitud
    {
        /// <summary>
        /// Invoice status query, where the invoice is named by its cuf.
        /// </summary>
        public int codigoAmbiente;
        public int codigoDocumentoSector;

        public int codigoEmision;

        public int codigoModalidad;

        public int codigoPuntoVenta;

        /// <summary>
        ///     codido del sistema de facturacion
        /// </summary>
        public string codigoSistema;

        public int codigoSucursal;

        public string cufd;
        public string cuis;

        /// <summary>
        ///     campo para validar con el nit del contribuyente
        /// </summary>
        public string nit { get; set; }

        public int tipoFacturaDocumento;

        public string cuf;
    }
}

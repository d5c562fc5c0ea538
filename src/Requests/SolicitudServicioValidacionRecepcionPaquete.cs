using System.Xml.Serialization;
using LibreriaConexion.conexiones;

namespace LibreriaConexion.Requests
{
    /// <summary>
    /// Asks for the state of a package that was already sent, named by codigoRecepcion.
    /// </summary>
    public class SolicitudServicioValidacionRecepcionPaquete : Solicitud
    {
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
        public string codigoRecepcion;
    }
}

/*
 * Shared fields for reception requests; SolicitudAnulacion and SolicitudRecepcionFactura extend
 * it, so a field added here appears in all their XML.
 */
namespace LibreriaConexion.Requests
{
    public class SolicitudRecepcion : Solicitud
    {
        public int codigoAmbiente;

        public int codigoDocumentoSector;
        public int codigoEmision;

        public int codigoModalidad;

        public int codigoPuntoVenta;

        public string codigoSistema;
        public int codigoSUcursal;

        public string cufd;

        public string cuis;

        public string nit;

        public int tipoFacturaDocumento;
    }
}

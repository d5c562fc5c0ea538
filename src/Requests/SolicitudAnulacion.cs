/*
 * Adds a reason code and a cuf string to SolicitudRecepcion; SolicitudServicioAnulacionFactura
 * inherits both.
 */
namespace LibreriaConexion.Requests
{
    public class SolicitudAnulacion : SolicitudRecepcion
    {
        public int codigoMotivo;

        public string cuf;
    }
}

/*
 * Request describing an event with a reason code, both CUFD values, and start and end times passed
 * as preformatted strings; nothing here converts or checks them.
 */
namespace LibreriaConexion.Requests
{
    public class SolicitudEventoSignificativo : Solicitud
    {
        public int codigoAmbiente;

        public int codigoMotivoEvento;

        public int codigoPuntoVenta;

        public string codigoSistema;
        public int codigoSucursal;

        public string cufd;

        public string cufdEvento;

        public string cuis;

        public string descripcion;

        public string fechaHoraFinEvento;

        public string fechaHoraInicioEvento;

        public string nit { get; set; }
    }
}

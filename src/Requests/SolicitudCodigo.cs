/*
 * Abstract base for SolicitudCuis and SolicitudCufd holding their shared identifying fields; only
 * subclass instances reach the serializer.
 */
namespace LibreriaConexion.Requests
{
    public abstract class SolicitudCodigo : Solicitud
    {

        public int codigoAmbiente;
       
        public int codigoModalidad;
        
        public int codigoPuntoVenta;
        
        public string codigoSistema;
        
        public int codigoSucursal;
        
        public string nit;
    }
}

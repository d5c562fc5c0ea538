/*
 * Adds no members; it serializes the inherited annulment and reception fields under its own class
 * name.
 */
using System.Xml.Serialization;
using LibreriaConexion.conexiones;
using LibreriaConexion.Responses;

namespace LibreriaConexion.Requests
{
    public class SolicitudServicioAnulacionFactura : SolicitudAnulacion
    {
        //SOLICITUD PARA ANULAR FACTURA
    }
}

/*
 * Serializes inherited invoice-reception fields under an unqualified
 * SolicitudServicioRecepcionFactura root; it adds no members.
 */
using System.Xml.Serialization;
using LibreriaConexion.conexiones;

namespace LibreriaConexion.Requests
{
    [XmlRoot("SolicitudServicioRecepcionFactura", Namespace = "")]
    public class SolicitudServicioRecepcionFactura : SolicitudRecepcionFactura
    {

    }
}

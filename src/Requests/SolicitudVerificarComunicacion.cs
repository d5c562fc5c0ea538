/*
 * Carries no data; ToXml yields an empty, unqualified VerificarComunicacion element with its
 * namespace attributes removed.
 */
using System.Xml.Serialization;
using LibreriaConexion.conexiones;
// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Requests
{
    [XmlRoot("VerificarComunicacion", Namespace = "")]
    public class SolicitudVerificarComunicacion : Solicitud
    {
       
    }
}

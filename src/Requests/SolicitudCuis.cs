/*
 * Adds no members: ToXml emits the inherited SolicitudCodigo fields under an unqualified
 * SolicitudCuis root.
 */
using System.Xml.Serialization;
using LibreriaConexion.conexiones;

// ReSharper disable InconsistentNaming
#pragma warning disable CS1587

namespace LibreriaConexion.Requests
{
    [XmlRoot("SolicitudCuis", Namespace = "")]
    public class SolicitudCuis : SolicitudCodigo
    {
    }
}

/*
 * Maps a SOAP envelope Fault element, reading faultcode and faultstring as unqualified children;
 * SiatException carries it.
 */
using System.Xml.Serialization;

namespace LibreriaConexion.Classes
{
    [XmlRoot("Fault", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class SiatFault : SiatObject
    {
        [XmlElement(Namespace = "")] public string faultcode;
        [XmlElement(Namespace = "")] public string faultstring;
    }
}

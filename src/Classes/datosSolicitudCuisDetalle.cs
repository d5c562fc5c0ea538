/*
 * Serializes as an unqualified datosSolicitud element holding the codigoPuntoVenta and
 * codigoSucursal integers.
 */
using System.Xml.Serialization;

// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Classes
{
    [XmlRoot("datosSolicitud", Namespace = "")]
    public class datosSolicitudCuisDetalle
    {
        public int codigoPuntoVenta;

        public int codigoSucursal;
    }
}

/*
 * Uses the same unqualified datosSolicitud root as datosSolicitudCuisDetalle, and adds a cuis
 * string.
 */
using System.Xml.Serialization;

// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Classes
{
    [XmlRoot("datosSolicitud", Namespace = "")]
    public class datosSolicitudCufdDetalle
    {
        public int codigoPuntoVenta;

        public int codigoSucursal;

        public string cuis;
    }
}

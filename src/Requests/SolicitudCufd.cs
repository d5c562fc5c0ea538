using System.Xml.Serialization;

// ReSharper disable InconsistentNaming
#pragma warning disable CS1591

namespace LibreriaConexion.Requests
{
    /// <summary>
    ///     solicitud del tipo cufd
    ///     <p>
    ///         <strong>CUFD solicitud</strong>
    ///     </p>
    ///     parametro necesario para hacer la solicitud de un codigo cufd
    /// </summary>
    [XmlRoot("SolicitudCufd", Namespace = "")]
    public class SolicitudCufd : SolicitudCodigo
    {
        /// <summary>
        /// The cufd request adds the cuis to the shared code fields.
        /// </summary>
        public string cuis;
    }
}

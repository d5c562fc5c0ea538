using System.Xml.Serialization;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using LibreriaConexion.conexiones;

namespace LibreriaConexion.Requests
{
    /// <summary>
    /// Checks nitVerificacion, while nit names the taxpayer who makes the request.
    /// </summary>
    [XmlRoot("SolicitudVerificarNit", Namespace = "")]
    public class SolicitudVerificarNit : Solicitud
    {
        public int codigoAmbiente;
        public int codigoModalidad;

        /// <summary>
        ///     codido del sistema de facturacion
        /// </summary>
        public string codigoSistema;

        public int codigoSucursal;

        public string cuis;

        /// <summary>
        ///     campo para validar con el nit del contribuyente
        /// </summary>
        public string nit;

        public string nitVerificacion;
    }
}

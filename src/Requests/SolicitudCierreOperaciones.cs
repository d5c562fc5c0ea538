/*
 * Request holding NIT, environment, modality, point-of-sale, system, branch and CUIS values. nit
 * is a property, which XmlSerializer and SiatObject.Bind handle alongside the public fields.
 */
using System.Xml.Serialization;
using LibreriaConexion.Classes;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using LibreriaConexion.conexiones;

namespace LibreriaConexion.Requests
{
    public class SolicitudCierreOperaciones : Solicitud
    {
        /// <summary>
        ///     campo para validar con el nit del contribuyente
        /// </summary>
        public string nit { get; set; }

        public int codigoAmbiente;
        public int codigoModalidad;
        public int codigoPuntoVenta;
        public string codigoSistema;
        public int codigoSucursal;
        public string cuis;
    }
}

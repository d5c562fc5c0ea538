/*
 * Carries an invoice file as Base64 text together with its SHA-256 digest. SetBuffer fills both:
 * it optionally gzips the raw bytes, Base64-encodes them into archivo and hashes that text. Call
 * it again whenever the content changes. The send date is serialized through a fixed-format string
 * proxy.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using LibreriaConexion.conexiones;

// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Requests
{
    public class SolicitudRecepcionFactura : SolicitudRecepcion
    {
        public string archivo { get; set; }


        /// <summary>
        ///     fecha de envio de la factura
        /// </summary>
        [XmlIgnore]
        public DateTime fechaEnvio { get; set; }

        [XmlElement("fechaEnvio")]
        public string _fechaEnvio
        {
            // Always writes three millisecond digits and no time-zone offset.
            get => fechaEnvio.ToString("yyyy-MM-ddTHH:mm:ss.fff");
            // DateTime.Parse uses the current culture and throws FormatException on unparseable
            // text.
            set => fechaEnvio = DateTime.Parse(value);
        }

        public string hashArchivo { get; set; }


        /// <summary>
        ///     establece el campo Archivo
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="compress"></param>
        public void SetBuffer(byte[] buffer, bool compress = true)
        {
            if (compress)
            {
                var memoryStream = new MemoryStream();
                var gzipStream = new System.IO.Compression.GZipStream(memoryStream,
                    System.IO.Compression.CompressionLevel.Optimal);
                gzipStream.Write(buffer, 0, buffer.Length);
                // Closing flushes the final gzip block into memoryStream; calling ToArray before
                // this would return truncated data.
                gzipStream.Close();
                archivo = Convert.ToBase64String(memoryStream.ToArray());
            }
            else
            {
                archivo = Convert.ToBase64String(buffer);
            }

            // The hash covers the UTF-8 bytes of the Base64 text, not the raw buffer, and gives 64
            // lowercase hex characters.
            hashArchivo = GetHashString(new SHA256Managed().ComputeHash(Encoding.UTF8.GetBytes(archivo)));
        }

        protected string GetHashString(byte[] hash)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < hash.Length; i++) sb.Append(hash[i].ToString("x2"));
            return sb.ToString();
        }

        /// <summary>
        /// Expects raw gzip bytes, so archivo must be decoded from Base64 before calling this.
        /// </summary>
        public byte[] Decompress(byte[] data)
        {
            using (var msi = new MemoryStream(data))
            using (var gs = new System.IO.Compression.GZipStream(msi, System.IO.Compression.CompressionMode.Decompress))
            using (var mso = new MemoryStream())
            {
                gs.CopyTo(mso);
                return mso.ToArray();
            }
        }
    }
}

// Stand-in for the SIAT web services (see Program.cs): the purchase-sale invoicing service, which
// receives single invoices and packages, validates packages, and answers and cancels invoices.
// Its state codes are its own choice:
//   reception: 901 pending, 902 rejected, 904 observed, 905 cancellation confirmed, 908 validated;
//   a kept invoice: 690 valid, 691 cancelled.
using ICSharpCode.SharpZipLib.Tar;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace SiatServer
{
    public partial class Siat
    {
        private const int Pendiente = 901, Rechazada = 902, Observada = 904, AnulacionConfirmada = 905, Validada = 908, Valida = 690, Anulada = 691;

        private static readonly Dictionary<int, string> estados = new Dictionary<int, string>
        {
            [Pendiente] = "PENDIENTE", [Rechazada] = "RECHAZADA", [Observada] = "OBSERVADA",
            [AnulacionConfirmada] = "ANULACION CONFIRMADA", [Validada] = "VALIDADA", [Valida] = "VALIDA", [Anulada] = "ANULADA"
        };

        private class Paquete
        {
            public List<string> archivos;
            public int sucursal;
            public int puntoVenta;
        }

        /// <summary>
        /// The state of each kept invoice, by its cuf.
        /// </summary>
        private readonly Dictionary<string, int> facturas = new Dictionary<string, int>();
        private readonly Dictionary<string, Paquete> paquetes = new Dictionary<string, Paquete>();

        private void RegistrarFacturacion()
        {
            Registrar("ServicioFacturacionCompraVenta", "recepcionFactura", "RespuestaServicioFacturacion", RecepcionFactura);
            Registrar("ServicioFacturacionCompraVenta", "recepcionPaqueteFactura", "RespuestaServicioFacturacion", RecepcionPaquete);
            Registrar("ServicioFacturacionCompraVenta", "validacionRecepcionPaqueteFactura", "RespuestaServicioFacturacion", ValidacionPaquete);
            Registrar("ServicioFacturacionCompraVenta", "verificacionEstadoFactura", "RespuestaServicioFacturacion", s =>
                Ok(Estado(facturas.TryGetValue(Texto(s, "cuf"), out int estado) ? estado : throw new Rechazo(3011, "Factura inexistente"))));
            Registrar("ServicioFacturacionCompraVenta", "anulacionFactura", "RespuestaServicioFacturacion", AnulacionFactura);
        }

        private object RecepcionFactura(XElement s)
        {
            var (faltas, cuf) = RevisarFactura(Encoding.UTF8.GetString(Archivo(s)), Numero(s, "codigoSUcursal"), Numero(s, "codigoPuntoVenta"), Texto(s, "cufd"));
            if (faltas.Count > 0)
                return new object[] { new XElement("transaccion", false), Estado(Rechazada), faltas.Select(f => Mensaje(f.codigo, f.descripcion)) };
            facturas[cuf] = Valida;
            return Ok(Estado(Validada), new XElement("codigoRecepcion", Guid.NewGuid()));
        }

        private object RecepcionPaquete(XElement s)
        {
            var paquete = new Paquete { archivos = new List<string>(), sucursal = Numero(s, "codigoSUcursal"), puntoVenta = Numero(s, "codigoPuntoVenta") };
            try
            {
                using var tar = new TarInputStream(new MemoryStream(Archivo(s)), Encoding.UTF8);
                for (TarEntry entrada = tar.GetNextEntry(); entrada != null; entrada = tar.GetNextEntry())
                {
                    var contenido = new MemoryStream();
                    tar.CopyEntryContents(contenido);
                    paquete.archivos.Add(Encoding.UTF8.GetString(contenido.ToArray()));
                }
            }
            catch (TarException)
            {
                throw new Rechazo(3007, "El archivo no es un paquete tar");
            }
            if (paquete.archivos.Count != Numero(s, "cantidadFacturas"))
                throw new Rechazo(3008, "La cantidad de facturas no coincide con el paquete");
            long codigoEvento = long.Parse(Texto(s, "codigoEvento"));
            if (codigoEvento != 0 && !eventos.Any(e => e.codigo == codigoEvento))
                throw new Rechazo(3009, "El evento significativo no esta registrado");
            string codigoRecepcion = Guid.NewGuid().ToString();
            paquetes[codigoRecepcion] = paquete;
            return Ok(Estado(Pendiente), new XElement("codigoRecepcion", codigoRecepcion));
        }

        private object ValidacionPaquete(XElement s)
        {
            string codigoRecepcion = Texto(s, "codigoRecepcion");
            Paquete paquete = paquetes.GetValueOrDefault(codigoRecepcion) ?? throw new Rechazo(3010, "Codigo de recepcion inexistente");
            var observaciones = new List<XElement>();
            for (int i = 0; i < paquete.archivos.Count; i++)
            {
                var (faltas, cuf) = RevisarFactura(paquete.archivos[i], paquete.sucursal, paquete.puntoVenta, null);
                if (faltas.Count == 0)
                    facturas[cuf] = Valida;
                else
                    observaciones.Add(new XElement("mensajesList", new XElement("numeroArchivo", i), new XElement("codigo", faltas[0].codigo),
                        new XElement("descripcion", string.Join("; ", faltas.Select(f => f.descripcion)))));
            }
            return new object[] { new XElement("transaccion", observaciones.Count == 0), Estado(observaciones.Count == 0 ? Validada : Observada),
                new XElement("codigoRecepcion", codigoRecepcion), observaciones };
        }

        private object AnulacionFactura(XElement s)
        {
            if (!EnCatalogo("sincronizarParametricaMotivoAnulacion", Numero(s, "codigoMotivo")))
                throw new Rechazo(3012, "Motivo de anulacion inexistente");
            string cuf = Texto(s, "cuf");
            if (!facturas.TryGetValue(cuf, out int estado) || estado != Valida)
                throw new Rechazo(3013, "La factura no existe o ya fue anulada");
            facturas[cuf] = Anulada;
            return Ok(Estado(AnulacionConfirmada));
        }

        /// <summary>
        /// archivo as it arrives: Base64 of gzip, whose SHA-256 (lowercase hex) must be hashArchivo.
        /// </summary>
        private static byte[] Archivo(XElement s)
        {
            string archivo = Texto(s, "archivo") ?? "";
            if (Texto(s, "hashArchivo") != Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(archivo))).ToLowerInvariant())
                throw new Rechazo(3006, "hashArchivo no corresponde al archivo");
            try
            {
                using var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(archivo)), CompressionMode.Decompress);
                var descomprimido = new MemoryStream();
                gzip.CopyTo(descomprimido);
                return descomprimido.ToArray();
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidDataException)
            {
                throw new Rechazo(3000, "El archivo no es Base64 de gzip");
            }
        }

        /// <summary>
        /// The faults of one invoice XML sent from that branch and point of sale, and its cuf. A single
        /// invoice names the request's cufd; one of a package, any cufd issued there.
        /// </summary>
        private (List<(int codigo, string descripcion)>, string) RevisarFactura(string xml, int sucursal, int puntoVenta, string cufdSolicitud)
        {
            // Only the issuer NIT, the cufd, the ending of the cuf and each line's subTotal are
            // checked here, unlike SIAT, which also validates the invoice XML against the sector's
            // XSD schema.
            var faltas = new List<(int codigo, string descripcion)>();
            try
            {
                XElement factura = XDocument.Parse(xml).Root;
                XElement cabecera = factura.Element("cabecera") ?? throw new FormatException("sin cabecera");
                string cufd = (string)cabecera.Element("cufd");
                string cuf = (string)cabecera.Element("cuf") ?? "";
                Cufd emitido = CufdEmitido(cufd, sucursal, puntoVenta);
                if ((string)cabecera.Element("nitEmisor") != datos.contribuyente.nit)
                    faltas.Add((3002, "nitEmisor no es el NIT de la solicitud"));
                if (emitido == null || (cufdSolicitud != null && cufd != cufdSolicitud))
                    faltas.Add((3003, "El cufd de la factura no es el de la solicitud o no fue emitido para el punto de venta"));
                else if (!cuf.EndsWith(emitido.codigoControl))
                    faltas.Add((3004, "El cuf no termina con el codigo de control del cufd"));
                int linea = 0;
                foreach (XElement detalle in factura.Elements("detalle"))
                {
                    linea++;
                    string descuento = (string)detalle.Element("montoDescuento");
                    double esperado = (double)detalle.Element("cantidad") * (double)detalle.Element("precioUnitario")
                        - (string.IsNullOrEmpty(descuento) ? 0 : XmlConvert.ToDouble(descuento));
                    if (Math.Abs(esperado - (double)detalle.Element("subTotal")) > 0.005)
                        faltas.Add((3005, string.Format("detalle {0}: subTotal no es cantidad por precioUnitario menos montoDescuento", linea)));
                }
                return (faltas, cuf);
            }
            catch (Exception ex) when (ex is XmlException || ex is FormatException || ex is ArgumentNullException)
            {
                faltas.Add((3001, "El archivo no es una factura legible"));
                return (faltas, null);
            }
        }

        private static object[] Estado(int codigo)
        {
            return new object[] { new XElement("codigoEstado", codigo), new XElement("codigoDescripcion", estados[codigo]) };
        }
    }
}

/*
 * Issues compra-venta invoices against the service the SiatFixture reaches and checks each
 * reception path: single and electronic invoices, and packages built from invoice lists, from
 * XmlDocuments and from a tar file. It then covers package validation, status queries and
 * annulment. Every test takes a service for the 0, 0 pair through Servicio and builds invoices
 * with Factura. Factura stamps them with that service's cufd and control code, so the service must
 * be obtained before Factura runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using LibreriaConexion.Invoices;
using LibreriaConexion.Requests;
using LibreriaConexion.Services;
using LibreriaConexion.Utils;
using Xunit;

namespace LibreriaConexion.Tests
{
    [Collection("Siat")]
    public class FacturacionTests
    {
        /// <summary>
        /// Shared by every test in the class and advanced by Factura, so each invoice in a run gets
        /// its own numeroFactura. Seeding from the clock keeps runs apart: Ticks ending in
        /// 000123456 gives 123456, so the first invoice is 123457.
        /// </summary>
        private static long numero = DateTime.Now.Ticks % 1000000000;
        private readonly SiatFixture siat;

        public FacturacionTests(SiatFixture siat)
        {
            this.siat = siat;
        }

        private Task<ServiceFacturacionComputarizadaCompraVenta> Servicio()
        {
            return siat.Servicio<ServiceFacturacionComputarizadaCompraVenta>(0, 0);
        }

        /// <summary>
        /// An invoice of two lines under the service's cufd, with its cuf built from that cufd's
        /// control code.
        /// </summary>
        private static InvoiceCompraVenta Factura(ServiceSiat servicio)
        {
            // The line totals agree with their prices, 2 x 15.5 - 1 = 30 and 3 x 4 = 12, which the
            // rejection test relies on. BuildCuf runs last because the cuf is built from header
            // fields such as nitEmisor, fechaEmision, codigoDocumentoSector and numeroFactura, so
            // changing any of them afterwards leaves a stale cuf.
            var invoice = new InvoiceCompraVenta();
            invoice.cabecera.nitEmisor = servicio.nit;
            invoice.cabecera.razonSocialEmisor = "COMERCIAL ANDINA S.R.L.";
            invoice.cabecera.numeroFactura = ++numero;
            invoice.cabecera.cufd = servicio.cufd;
            invoice.cabecera.codigoSucursal = 0;
            invoice.cabecera.codigoPuntoVenta = 0;
            invoice.cabecera.fechaEmision = DateTime.Now;
            invoice.cabecera.codigoDocumentoSector = 1;
            invoice.detalle.Add(new InvoiceCompraVentaDetail { actividadEconomica = "477300", codigoProductoSin = 35270, codigoProducto = "P-1", descripcion = "JARABE", cantidad = 2, unidadMedida = 57, precioUnitario = 15.5, montoDescuento = 1, subTotal = 30 });
            invoice.detalle.Add(new InvoiceCompraVentaDetail { actividadEconomica = "477300", codigoProductoSin = 35270, codigoProducto = "P-2", descripcion = "VENDAS", cantidad = 3, unidadMedida = 57, precioUnitario = 4, subTotal = 12 });
            invoice.BuildCuf(0, 2, 1, 1, servicio.codigoControl);
            return invoice;
        }

        [Fact]
        public async Task FacturaXML_LlevaElNitYLaRazonSocialDelServicio()
        {
            var servicio = await Servicio();
            var invoice = Factura(servicio);
            // Cleared so the assertions below prove that both facturaXML and facturaXMLElectronica
            // fill nitEmisor and razonSocialEmisor from the service's contribuyente.
            invoice.cabecera.nitEmisor = null;
            invoice.cabecera.razonSocialEmisor = null;

            foreach (var bytes in new[] { servicio.facturaXML(invoice), servicio.facturaXMLElectronica(invoice) })
            {
                var cabecera = XElement.Parse(Encoding.UTF8.GetString(bytes)).Element("cabecera");
                Assert.Equal(siat.datos.contribuyente.nit, (string)cabecera.Element("nitEmisor"));
                Assert.Equal(siat.datos.contribuyente.razonSocial, (string)cabecera.Element("razonSocialEmisor"));
            }
        }

        [Fact]
        public async Task RecepcionFactura_QuedaValidadaYGuardadaEnRedis()
        {
            var servicio = await Servicio();
            var invoice = Factura(servicio);

            var respuesta = await servicio.recepcionFactura(invoice);
            // Queried with the same cuis and cufd and the invoice's cuf right after reception, so
            // the invoice must already be recorded.
            var estado = await servicio.verificacionEstadoFactura(0, 0, servicio.cuis, servicio.cufd, 1, 1, 1, invoice.cabecera.cuf);

            Assert.True(respuesta.transaccion);
            Assert.Equal("908", respuesta.codigoEstado);
            Assert.False(string.IsNullOrEmpty(respuesta.codigoRecepcion));
            Assert.Equal("690", estado.codigoEstado);
            // Reception also stores the invoice XML in Redis under its cuf, and the stored text
            // must equal ToXml().ToString() exactly.
            string guardada = RedisDB.Connection.GetDatabase().StringGet(invoice.cabecera.cuf);
            Assert.Equal(invoice.ToXml().ToString(), guardada);
        }

        [Fact]
        public async Task RecepcionFacturaElecronica_ValidaUnaBuenaYRechazaUnSubTotalMalo()
        {
            var servicio = await Servicio();
            var mala = Factura(servicio);
            // 3 x 4 is 12, so 13 breaks only the second line; the rejection must name it as
            // "detalle 2", counting lines from one.
            mala.detalle[1].subTotal = 13;

            var buena = await servicio.recepcionFacturaElecronica(Factura(servicio));
            var rechazo = await servicio.recepcionFacturaElecronica(mala);

            Assert.Equal("908", buena.codigoEstado);
            Assert.False(rechazo.transaccion);
            Assert.Equal("902", rechazo.codigoEstado);
            Assert.Contains(rechazo.mensajesList, m => m.descripcion.StartsWith("detalle 2"));
        }

        [Fact]
        public async Task RecepcionPaqueteFactura_DesdeFacturas()
        {
            var servicio = await Servicio();

            var respuesta = await servicio.recepcionPaqueteFactura(new List<InvoiceCompraVenta> { Factura(servicio), Factura(servicio) }, 0, null, 0, 2, 1, 1);

            Assert.True(respuesta.transaccion);
            Assert.Equal("901", respuesta.codigoEstado);
            Assert.False(string.IsNullOrEmpty(respuesta.codigoRecepcion));
        }

        [Fact]
        public async Task RecepcionPaqueteFacturaElectronica_DesdeXmlDocumentsConDeclaracion()
        {
            var servicio = await Servicio();
            var invoices = new List<InvoiceCompraVenta> { Factura(servicio), Factura(servicio) };
            var documentos = invoices.Select(i =>
            {
                var documento = new XmlDocument();
                // Each document carries an XML declaration ahead of the invoice, which the
                // electronic package path must accept alongside the invoice list.
                documento.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + i.ToXml());
                return documento;
            }).ToList();

            var respuesta = await servicio.recepcionPaqueteFacturaElectronica(invoices, documentos, 0, null, 0, 2, 1, 1);
            // The package's reception code is the key under which validation finds it.
            var validacion = await servicio.validacionRecepcionPaqueteFactura(0, 0, servicio.cuis, servicio.cufd, 1, 2, 1, respuesta.codigoRecepcion);

            Assert.Equal("901", respuesta.codigoEstado);
            Assert.Equal("908", validacion.codigoEstado);
        }

        [Fact]
        public async Task RecepcionPaqueteFactura_DesdeUnTarDeUnEvento()
        {
            var servicio = await Servicio();
            // Each invoice goes to its own temp file named by its number, and those files become
            // the tar.
            var archivos = new[] { Factura(servicio), Factura(servicio), Factura(servicio) }.Select(f =>
            {
                string archivo = Path.Combine(Path.GetTempPath(), "tar-" + f.cabecera.numeroFactura + ".xml");
                File.WriteAllText(archivo, f.ToXml().ToString());
                return archivo;
            }).ToArray();
            // Back on line: a new cufd, and the event under the cufd that the invoices were issued with.
            var operaciones = await siat.Servicio<ServiceFacturacionOperaciones>(0, 0);
            // The event covers 20 to 15 minutes ago, written down to milliseconds.
            var inicio = DateTime.Now.AddMinutes(-20);
            var evento = await operaciones.RegistroEventosSignificativos(1, "corte", servicio.cufd, 0,
                inicio.ToString("yyyy-MM-ddTHH:mm:ss.fff"), inicio.AddMinutes(5).ToString("yyyy-MM-ddTHH:mm:ss.fff"), 0);
            Assert.True(evento.transaccion);
            // From here the service uses the new cufd, while the invoices keep the old one in
            // their headers, the one the event was registered under.
            servicio.cufd = operaciones.cufd;
            string tar = Path.Combine(Path.GetTempPath(), "paquete-prueba.tar");
            FileUtils.BuildTar(tar, archivos);

            var respuesta = await servicio.recepcionPaqueteFactura(tar, 3, evento.codigoRecepcionEventoSignificato, 1, null, 0, 2, 1, 0);
            // Same tar declared with 2 files instead of the 3 it holds; the service must refuse
            // the mismatch.
            var otraCantidad = await servicio.recepcionPaqueteFactura(tar, 2, evento.codigoRecepcionEventoSignificato, 1, null, 0, 2, 1, 0);

            Assert.Equal("901", respuesta.codigoEstado);
            Assert.False(otraCantidad.transaccion);
        }

        [Fact]
        public async Task RecepcionPaqueteFactura_ConUnTarQueNoExisteLanza()
        {
            var servicio = await Servicio();

            // Assert.ThrowsAsync matches the exact type, so a missing tar must raise plain
            // Exception, not a subclass, with "no existe" in its message.
            var error = await Assert.ThrowsAsync<Exception>(() => servicio.recepcionPaqueteFactura("no-hay.tar", 1, 0, 1, null, 0, 2, 1, 0));
            Assert.Contains("no existe", error.Message);
        }

        [Fact]
        public async Task ValidacionRecepcionPaqueteFactura_ObservaElArchivoMalo()
        {
            var servicio = await Servicio();
            var buena = Factura(servicio);
            var mala = Factura(servicio);
            // One extra character makes the second cuf wrong. Validation must report only that
            // file, numbered from zero as 1, while the first invoice is still accepted.
            mala.cabecera.cuf += "0";
            var paquete = await servicio.recepcionPaqueteFactura(new List<InvoiceCompraVenta> { buena, mala }, 0, null, 0, 2, 1, 1);

            var validacion = await servicio.validacionRecepcionPaqueteFactura(0, 0, servicio.cuis, servicio.cufd, 1, 2, 1, paquete.codigoRecepcion);

            Assert.Equal("904", validacion.codigoEstado);
            var observacion = Assert.Single(validacion.mensajesList);
            Assert.Equal(1, observacion.numeroArchivo);
            Assert.Equal("690", (await servicio.verificacionEstadoFactura(0, 0, servicio.cuis, servicio.cufd, 1, 2, 1, buena.cabecera.cuf)).codigoEstado);
            // A reception code the service never gave is refused rather than thrown.
            Assert.False((await servicio.validacionRecepcionPaqueteFactura(0, 0, servicio.cuis, servicio.cufd, 1, 2, 1, "otro")).transaccion);
        }

        [Fact]
        public async Task VerificacionEstadoFactura_DeUnCufDesconocido()
        {
            var servicio = await Servicio();

            // abc123 matches the cuf of no issued invoice.
            var estado = await servicio.verificacionEstadoFactura(0, 0, servicio.cuis, servicio.cufd, 1, 1, 1, "abc123");

            Assert.False(estado.transaccion);
            Assert.NotEmpty(estado.mensajesList);
        }

        [Fact]
        public async Task AnulacionFactura_LaDejaAnulada()
        {
            var servicio = await Servicio();
            var invoice = Factura(servicio);
            await servicio.recepcionFactura(invoice);

            var anulacion = await servicio.anulacionFactura(1, invoice.cabecera.cuf, 1, 0, 0);
            var estado = await servicio.verificacionEstadoFactura(0, 0, servicio.cuis, servicio.cufd, 1, 1, 1, invoice.cabecera.cuf);
            // Annulling the same invoice a second time must be refused.
            var otraVez = await servicio.anulacionFactura(1, invoice.cabecera.cuf, 1, 0, 0);

            Assert.True(anulacion.transaccion);
            Assert.Equal("905", anulacion.codigoEstado);
            Assert.Equal("691", estado.codigoEstado);
            Assert.False(otraVez.transaccion);
        }

        [Fact]
        public void SetBuffer_DecompressDevuelveLosBytesYElHashEsDelArchivo()
        {
            // Round-trips through SetBuffer with the second argument true, using non-ASCII text so
            // multi-byte UTF-8 must survive. The hash is the lowercase hex SHA-256 of the UTF-8
            // bytes of the Base64 archivo string, not of the raw input bytes.
            var solicitud = new SolicitudServicioRecepcionFactura();
            byte[] bytes = Encoding.UTF8.GetBytes("<InvoiceCompraVenta>ñandú</InvoiceCompraVenta>");

            solicitud.SetBuffer(bytes, true);

            Assert.Equal(bytes, solicitud.Decompress(Convert.FromBase64String(solicitud.archivo)));
            Assert.Equal(Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(solicitud.archivo))).ToLowerInvariant(), solicitud.hashArchivo);
        }
    }
}

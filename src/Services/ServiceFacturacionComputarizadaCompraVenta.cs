/*
 * Sends compra-venta invoices, one at a time or packed into a tar, to the invoicing service, and
 * also queries, validates or annuls them. Each method fills a request from its arguments plus
 * inherited identity values (nit, cuis, cufd, codigoSistema, ambiente, modalidad) and passes it to
 * callAction with an action name. The inherited wsdl is shared state: the reception methods
 * repoint it to the invoice's own endpoint and anulacionFactura resets it, so the query methods
 * call whatever endpoint the last of these left. Single invoices are serialized to XML and
 * round-tripped through Redis; packages are written as XML files, tarred and sent as bytes.
 */
using LibreriaConexion.Enums;
using LibreriaConexion.Invoices;
using LibreriaConexion.Requests;
using LibreriaConexion.Responses;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

namespace LibreriaConexion.Services
{
    public class ServiceFacturacionComputarizadaCompraVenta : ServiceSiat
    {
        /// <summary>
        /// Both package methods overwrite this with the sucursal of the last invoice in their list;
        /// until the first package is sent it holds the default 0.
        /// </summary>
        public int codigoSucursal { get; set; }

        /// <summary>
        /// This is only a starting endpoint; the reception and package methods replace wsdl before
        /// they call the service.
        /// </summary>
        public ServiceFacturacionComputarizadaCompraVenta()
        {
            wsdl = conexiones.LinksConexion.FacturacionCompraVentaComputarizadaElectronica;
        }
        /// <summary>
        /// Mutates the caller's invoice: the issuer nit, the business name and the current cufd are
        /// written into its header before serialization, so they appear in the XML that is sent.
        /// </summary>
        public async Task<RespuestaServicioFacturacion> recepcionFactura(InvoiceCompraVenta invoice)
        {
            invoice.cabecera.nitEmisor = nit;
            invoice.cabecera.razonSocialEmisor = config.razonSocial;
            invoice.cabecera.cufd = cufd;


            // codigoPuntoVenta.Value throws InvalidOperationException when the header has no point
            // of sale. tipoFacturaDocumento depends only on the sector: sector 1 gives
            // FACTURA_CON_CREDITO_FISCAL, and any other sector, such as 2, gives
            // FACTURA_SIN_CREDITO_FISCAL. fechaEnvio is the machine's local time.
            var data = new SolicitudServicioRecepcionFactura
            {
                codigoSUcursal = invoice.cabecera.codigoSucursal,
                cufd = cufd,
                cuis = cuis,
                codigoPuntoVenta = invoice.cabecera.codigoPuntoVenta.Value,
                codigoSistema = codigoSistema,
                nit = nit,
                codigoModalidad = modalidad,
                codigoAmbiente = ambiente,
                codigoDocumentoSector = invoice.cabecera.codigoDocumentoSector,
                tipoFacturaDocumento = (invoice.cabecera.codigoDocumentoSector == 1) ? (int)TiposFactura.FACTURA_CON_CREDITO_FISCAL : (int)TiposFactura.FACTURA_SIN_CREDITO_FISCAL,
                codigoEmision = (int)TipoEmision.EN_Linea,
                fechaEnvio = DateTime.Now,
            };


            
            // The XML is stored in Redis under the invoice's cuf, then read back, and the bytes
            // sent are the stored copy.
            string XML = invoice.ToXml().ToString();
            var dbase = RedisDB.Connection.GetDatabase();
            // StringSet replaces any value already stored under the same cuf, so sending an
            // invoice again overwrites its earlier copy.
            dbase.StringSet(invoice.cabecera.cuf, XML);
            var valor = dbase.StringGet(invoice.cabecera.cuf);
            data.SetBuffer(Encoding.UTF8.GetBytes((string)valor), true);

                 

            // The endpoint the invoice picks for this ambiente and modalidad stays in wsdl after
            // the call, so later requests on this instance go there too.
            wsdl = invoice.GetEndpoint(ambiente, modalidad);
            return RespuestaServicioFacturacion.FromRespuesta(await callAction("recepcionFactura", data));
        }

        /// <summary>
        /// Same steps and same action name as recepcionFactura, including the Redis round trip and
        /// the endpoint switch.
        /// </summary>
        public async Task<RespuestaServicioFacturacion> recepcionFacturaElecronica(InvoiceCompraVenta invoice)
        {
            invoice.cabecera.nitEmisor = nit;
            invoice.cabecera.razonSocialEmisor = config.razonSocial;
            invoice.cabecera.cufd = cufd;
            var data = new SolicitudServicioRecepcionFactura
            {
                codigoSUcursal = invoice.cabecera.codigoSucursal,
                cufd = cufd,
                cuis = cuis,
                codigoPuntoVenta = invoice.cabecera.codigoPuntoVenta.Value,
                codigoSistema = codigoSistema,
                nit = nit,
                codigoModalidad = modalidad,
                codigoAmbiente = ambiente,
                codigoDocumentoSector = invoice.cabecera.codigoDocumentoSector,
                tipoFacturaDocumento = (invoice.cabecera.codigoDocumentoSector == 1) ? (int)TiposFactura.FACTURA_CON_CREDITO_FISCAL : (int)TiposFactura.FACTURA_SIN_CREDITO_FISCAL,
                codigoEmision = (int)TipoEmision.EN_Linea,
                fechaEnvio = DateTime.Now,
            };

         

            string XML = invoice.ToXml().ToString();
            var dbase = RedisDB.Connection.GetDatabase();
            dbase.StringSet(invoice.cabecera.cuf, XML);
            var valor = dbase.StringGet(invoice.cabecera.cuf);
            data.SetBuffer(Encoding.UTF8.GetBytes((string)valor), true);

            wsdl = invoice.GetEndpoint(ambiente, modalidad);
            return RespuestaServicioFacturacion.FromRespuesta(await callAction("recepcionFactura", data));
        }


        /// <summary>
        /// Unlike the reception methods, this does not write the cufd into the header and sends
        /// nothing through Redis; the header still gets the issuer nit and name.
        /// </summary>
        public byte[] facturaXML(InvoiceCompraVenta invoice)
        {
            invoice.cabecera.nitEmisor = nit;
            invoice.cabecera.razonSocialEmisor = config.razonSocial;
            return Encoding.UTF8.GetBytes(invoice.ToXml().ToString());
        }

        /// <summary>
        /// Identical to facturaXML.
        /// </summary>
        public byte[] facturaXMLElectronica(InvoiceCompraVenta invoice)
        {
            invoice.cabecera.nitEmisor = nit;
            invoice.cabecera.razonSocialEmisor = config.razonSocial;
            return Encoding.UTF8.GetBytes(invoice.ToXml().ToString());
        }


        /// <summary>
        /// Each invoice is written to factura-{numeroFactura}.xml in the current working directory,
        /// with an XML declaration line before the serialized invoice. The tar name is fixed and
        /// BuildTar deletes an existing one, so each call replaces the previous package. An empty
        /// list still builds an empty tar and then fails at invoices[0] with
        /// ArgumentOutOfRangeException.
        /// </summary>
        public async Task<RespuestaServicioFacturacion> recepcionPaqueteFactura(List<InvoiceCompraVenta> invoices, long codigoEvento, string cafc, int codigoPuntoVenta, int codigoEmision, int tipoFacturaDocumento,int codigoDocumentoSector)
        {
            var fileNames = new List<string>();
            foreach (var invoice in invoices)
            {
                var fileName = $"factura-{invoice.cabecera.numeroFactura}.xml";
                string myXML = invoice.ToXml().ToString();
                File.WriteAllLines(fileName, new string[] { "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>", myXML });
                fileNames.Add(fileName);
               // After the loop this holds the last invoice's sucursal, and that one value is sent
               // for the whole package.
               codigoSucursal = invoice.cabecera.codigoSucursal;
            }

            var paqueteTar = "paqueteCompraVenta.tar";
            Utils.FileUtils.BuildTar(paqueteTar, fileNames.ToArray());

            wsdl = invoices[0].GetEndpoint(ambiente, modalidad);
            // invoices.Count is passed as the package's invoice count, which the overload receives
            // in its numeroFactura parameter.
            return await recepcionPaqueteFactura(paqueteTar,invoices.Count,codigoEvento,codigoDocumentoSector,cafc, codigoPuntoVenta,codigoEmision,tipoFacturaDocumento, codigoSucursal);
        }

        /// <summary>
        /// The files are written from xmlDocuments, while invoices supplies only the sucursal, the
        /// endpoint and the count, so the two lists must match. With 3 documents and 2 invoices,
        /// cantidadFacturas is 2 but the tar holds 3 files.
        /// </summary>
        public async Task<RespuestaServicioFacturacion> recepcionPaqueteFacturaElectronica(List<InvoiceCompraVenta> invoices, List<XmlDocument> xmlDocuments, long codigoEvento, string cafc, int codigoPuntoVenta, int codigoEmision, int tipoFacturaDocumento, int codigoDocumentoSector)
        {
            var fileNames = new List<string>();

            foreach (var xmldoc in xmlDocuments)
            {
                // Takes the first numeroFactura element anywhere in the document. If there is
                // none, the indexer yields null and reading InnerText throws
                // NullReferenceException.
                var numfactura = xmldoc.GetElementsByTagName("numeroFactura")[0] as XmlElement;
                var fileName = $"factura-{numfactura.InnerText}.xml";
                // OuterXml of the root element drops any declaration the document had; the fixed
                // UTF-8 declaration is written in its place.
                string myXML = xmldoc.DocumentElement.OuterXml;
                File.WriteAllLines(fileName, new string[] { "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>", myXML });
                fileNames.Add(fileName);              
            }

            foreach (var invoice in invoices)
            {               
                codigoSucursal = invoice.cabecera.codigoSucursal;
            }

            var paqueteTar = "paqueteCompraVenta.tar";
            Utils.FileUtils.BuildTar(paqueteTar, fileNames.ToArray());
            wsdl = invoices[0].GetEndpoint(ambiente, modalidad);
            return await recepcionPaqueteFactura(paqueteTar, invoices.Count, codigoEvento, codigoDocumentoSector, cafc, codigoPuntoVenta, codigoEmision, tipoFacturaDocumento, codigoSucursal);
        }



        /// <summary>
        /// numeroFactura is the number of invoices in the package and becomes cantidadFacturas.
        /// wsdl is not set here, so a direct call goes to whatever endpoint the instance last used.
        /// The whole tar is read into memory before the request is built, and a missing file throws
        /// before anything is sent.
        /// </summary>
        public async Task<RespuestaServicioFacturacion> recepcionPaqueteFactura(string paqueteTarFileName, int numeroFactura, long codigoEvento,int codigoDocumentoSector, string cafc, int codigoPuntoVenta, int codigoEmision, int tipoFacturaDocumento, int codigoSucursal)
        {
            if (!File.Exists(paqueteTarFileName))
                throw new Exception(string.Format("El paquete de facturas '{0}' no existe", paqueteTarFileName));

            var archivo = File.ReadAllBytes(paqueteTarFileName);

           
            var data = new SolicitudServicioRecepcionPaquete
            {
                cufd = this.cufd,
                cuis = this.cuis,
                codigoSistema = this.codigoSistema,
                codigoPuntoVenta = codigoPuntoVenta,
                nit = this.nit,
                codigoModalidad = this.modalidad,
                codigoAmbiente = this.ambiente,
                codigoDocumentoSector = codigoDocumentoSector,
                tipoFacturaDocumento = tipoFacturaDocumento,
                codigoEmision = codigoEmision,
                fechaEnvio = DateTime.Now,
                cafc = cafc,
                cantidadFacturas = numeroFactura,
                codigoEvento = codigoEvento,
                codigoSUcursal = codigoSucursal,
            };

            data.SetBuffer(archivo, true);

            return RespuestaServicioFacturacion.FromRespuesta(await callAction("recepcionPaqueteFactura", data));

            
        }


        /// <summary>
        /// cuis and cufd come from the arguments, not the inherited fields, so a package sent under
        /// an earlier cufd can still be checked after it changes; codigoRecepcion identifies the
        /// reception being checked.
        /// </summary>
        public async Task<RespuestaServicioFacturacion> validacionRecepcionPaqueteFactura(int codigoPuntoVenta, int codigoSucursal, string cuis, string cufd,int codigoDocumentoSector, int codigoEmision, int tipoFacturaDocumento, string codigoRecepcion)
        {
            var validacion = new SolicitudServicioValidacionRecepcionPaquete
            {
                codigoAmbiente = ambiente,
                codigoDocumentoSector = codigoDocumentoSector,
                codigoEmision = codigoEmision,
                codigoModalidad = modalidad,
                codigoPuntoVenta = codigoPuntoVenta,
                codigoSistema = codigoSistema,
                codigoSucursal = codigoSucursal,
                cufd = cufd,
                cuis = cuis,
                nit = nit,
                tipoFacturaDocumento = tipoFacturaDocumento,
                codigoRecepcion = codigoRecepcion
            };

            return RespuestaServicioFacturacion.FromRespuesta(await callAction("validacionRecepcionPaqueteFactura", validacion));
        }

        /// <summary>
        /// Same request shape as the package validation, but keyed by one invoice's cuf instead of
        /// a reception code.
        /// </summary>
        public async Task<RespuestaServicioFacturacion> verificacionEstadoFactura(int codigoPuntoVenta, int codigoSucursal, string cuis, string cufd, int codigoDocumentoSector, int codigoEmision, int tipoFacturaDocumento, string cuf)
        {
            var validacion = new SolicitudServicioVerificacionEstadoFactura
            {
                codigoAmbiente = ambiente,
                codigoDocumentoSector = codigoDocumentoSector,
                codigoEmision = codigoEmision,
                codigoModalidad = modalidad,
                codigoPuntoVenta = codigoPuntoVenta,
                codigoSistema = codigoSistema,
                codigoSucursal = codigoSucursal,
                cufd = cufd,
                cuis = cuis,
                nit = nit,
                tipoFacturaDocumento = tipoFacturaDocumento,
                cuf = cuf
            };

            return RespuestaServicioFacturacion.FromRespuesta(await callAction("verificacionEstadoFactura", validacion));
        }


        public async Task<RespuestaServicioFacturacion> anulacionFactura(int codigoMotivo, string cuf, int codigoDocumentoSector,int codigoPuntoVenta, int codigoSucursal)
        {
            // Both branches pick the same link, so for every sector wsdl is reset to the
            // compra-venta endpoint, replacing any endpoint set by an earlier reception call.
            switch (codigoDocumentoSector)
            {
                case 1:
                    wsdl = conexiones.LinksConexion.FacturacionCompraVentaComputarizadaElectronica;
                    break;


                default:
                    wsdl = conexiones.LinksConexion.FacturacionCompraVentaComputarizadaElectronica;
                    break;
            }

            // Unlike the two queries above, this uses the inherited cuis and cufd. Emission is
            // fixed to online, and the invoice type follows the same sector rule as reception:
            // sector 1 gives credit-fiscal.
            var anulacion = new SolicitudServicioAnulacionFactura
            {
                cuis = this.cuis,
                cufd = this.cufd,
                codigoAmbiente = ambiente,
                codigoDocumentoSector = codigoDocumentoSector,
                codigoEmision = (int)TipoEmision.EN_Linea,
                codigoModalidad = modalidad,
                codigoMotivo = codigoMotivo,
                codigoPuntoVenta = codigoPuntoVenta,
                nit = nit,
                codigoSistema = codigoSistema,
                codigoSUcursal = codigoSucursal,
                tipoFacturaDocumento = (codigoDocumentoSector == 1) ? (int)TiposFactura.FACTURA_CON_CREDITO_FISCAL : (int)TiposFactura.FACTURA_SIN_CREDITO_FISCAL,
                cuf = cuf
            };

            return RespuestaServicioFacturacion.FromRespuesta(await callAction("anulacionFactura", anulacion));

        }

    }
}

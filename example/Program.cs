/*
 * Runs one pass through the invoicing services at a base URL and prints each answer. It points the
 * client library at the service paths, checks communication, obtains a CUIS and then a CUFD with
 * it, and copies both codes into the invoicing service. It then builds a two-line invoice,
 * computes its cuf from the CUFD's control code, sends it, and asks for its state by that cuf. The
 * order is fixed: the CUFD needs the CUIS, and the invoice needs both codes before it is built and
 * sent.
 */
using System;
using System.Threading.Tasks;
using LibreriaConexion.Classes;
using LibreriaConexion.conexiones;
using LibreriaConexion.Invoices;
using LibreriaConexion.Services;

namespace LibreriaConexion.Ejemplo
{
    /// <summary>
    /// Obtains the codes, then sends one invoice and asks its state, against the services at the URL
    /// given (the stand-in started from stubs/SiatServer). Redis must be running on localhost.
    /// </summary>
    public class Program
    {
        public static async Task Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080";
            // SiatServer routes requests by the last path segment and rejects an operation sent to
            // a service that does not own it, so each URL must end in the right service name.
            new LinksConexion().Links(url + "/v2/FacturacionSincronizacion", null, url + "/v2/FacturacionOperaciones",
                url + "/v2/FacturacionCodigos", url + "/v2/ServicioFacturacionCompraVenta");
            // The stand-in's taxpayer, as stubs/SiatServer/datos.json gives it.
            var config = new SiatConfig
            {
                nombreSistema = "Ejemplo",
                codigoSistema = "72D4A1F9C3E5B8",
                nit = "1020304050",
                razonSocial = "COMERCIAL ANDINA S.R.L.",
                modalidad = 2,
                ambiente = 2,
                tokenDelegado = "prueba-token-siat-local"
            };

            var codigos = new ServiceFacturacionCodigos();
            codigos.SetConfig(config);
            var comunicacion = await codigos.verificarComunicacion();
            Console.WriteLine("==> verificarComunicacion: transaccion {0}", comunicacion.transaccion);
            var cuis = await codigos.ObtenerCuis(config.ambiente, config.modalidad, 0, config.codigoSistema, 0, config.nit);
            Console.WriteLine("==> ObtenerCuis: transaccion {0}, codigo {1}, vigente hasta {2}", cuis.transaccion, cuis.codigo, cuis.fechaVigencia);
            // obtenerCufd is given no cuis, so it is stored first; SiatServer issues a CUFD only
            // for a cuis it issued that is still in force.
            codigos.cuis = cuis.codigo;
            var cufd = await codigos.obtenerCufd(0, 0);
            Console.WriteLine("==> obtenerCufd: transaccion {0}, codigo {1}, codigoControl {2}", cufd.transaccion, cufd.codigo, cufd.codigoControl);

            // SiatServer accepts a request's cufd only if it is the newest one issued for that
            // branch and point of sale, so these codes go stale if another CUFD is obtained after
            // this.
            var facturacion = new ServiceFacturacionComputarizadaCompraVenta();
            facturacion.SetConfig(config);
            facturacion.cuis = cuis.codigo;
            facturacion.cufd = cufd.codigo;
            facturacion.codigoControl = cufd.codigoControl;

            var factura = new InvoiceCompraVenta();
            factura.cabecera.nitEmisor = config.nit;
            factura.cabecera.numeroFactura = 1;
            factura.cabecera.codigoSucursal = 0;
            factura.cabecera.codigoPuntoVenta = 0;
            factura.cabecera.codigoDocumentoSector = 1;
            factura.cabecera.fechaEmision = DateTime.Now;
            // 2 × 25.5 = 51, less the discount of 1, gives the subTotal of 50; SiatServer rejects
            // a line whose subTotal differs from that by more than 0.005.
            factura.detalle.Add(new InvoiceCompraVentaDetail { actividadEconomica = "477300", codigoProductoSin = 35270, codigoProducto = "JAR-01", descripcion = "JARABE PARA LA TOS", cantidad = 2, unidadMedida = 57, precioUnitario = 25.5, montoDescuento = 1, subTotal = 50 });
            // 3 × 8 = 24, with no discount.
            factura.detalle.Add(new InvoiceCompraVentaDetail { actividadEconomica = "477300", codigoProductoSin = 35270, codigoProducto = "VEN-02", descripcion = "VENDA ELASTICA", cantidad = 3, unidadMedida = 57, precioUnitario = 8, subTotal = 24 });
            // SiatServer rejects the invoice unless its cuf ends with the CUFD's codigoControl.
            factura.BuildCuf(0, config.modalidad, 1, 1, cufd.codigoControl);
            Console.WriteLine("==> BuildCuf: cuf {0}", factura.cabecera.cuf);

            var recepcion = await facturacion.recepcionFactura(factura);
            Console.WriteLine("==> recepcionFactura: transaccion {0}, estado {1} {2}, codigoRecepcion {3}",
                recepcion.transaccion, recepcion.codigoEstado, recepcion.codigoDescripcion, recepcion.codigoRecepcion);
            foreach (var mensaje in recepcion.mensajesList)
                Console.WriteLine("==>   {0} {1}", mensaje.codigo, mensaje.descripcion);
            // SiatServer answers 690 VALIDA for a cuf it accepted and rejects an unknown cuf with
            // 3011.
            var estado = await facturacion.verificacionEstadoFactura(0, 0, cuis.codigo, cufd.codigo, 1, 1, 1, factura.cabecera.cuf);
            Console.WriteLine("==> verificacionEstadoFactura: transaccion {0}, estado {1} {2}", estado.transaccion, estado.codigoEstado, estado.codigoDescripcion);
        }
    }
}

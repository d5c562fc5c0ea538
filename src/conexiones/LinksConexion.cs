/*
 * Holds the service endpoint addresses as static properties shared by the whole process;
 * InvoiceCompraVenta.GetEndpoint reads them. Each one is null until set.
 */
namespace LibreriaConexion.conexiones
{
    public class LinksConexion
    {


        public static string SincronizacionDatos { get; set; }

        public static string RecepcionCompras { get; set; }

        public static string ServicioOperaciones { get; set; }

        public static string ServicioObtencionCodigos { get; set; }

        public static string FacturacionCompraVentaComputarizadaElectronica { get; set; }



        /// <summary>
        /// Although this is an instance method, it overwrites the static values, so a call on any
        /// instance replaces the endpoints for all callers, and the last call wins.
        /// </summary>
        public void Links(
            string sincronizacionDatos,
            string recepcionCompras,
            string servicioOperaciones,
            string servicioObtencionCodigos,
            string facturacionCompraVentaComputarizadaElectronica
            )
        {
            SincronizacionDatos = sincronizacionDatos;
            RecepcionCompras = recepcionCompras;
            ServicioOperaciones = servicioOperaciones;
            ServicioObtencionCodigos = servicioObtencionCodigos;
            FacturacionCompraVentaComputarizadaElectronica = facturacionCompraVentaComputarizadaElectronica;
            


        }

    }
}

/*
 * One invoice line, written by XmlSerializer as a detalle element of InvoiceCompraVenta.
 */
using System.Xml.Serialization;

namespace LibreriaConexion.Invoices
{
    public class InvoiceCompraVentaDetail
    {
        public string actividadEconomica;
        public uint codigoProductoSin;
        public string codigoProducto;
        public string descripcion;
        public double cantidad;
        public int unidadMedida;
        public double precioUnitario;

        /// <summary>
        /// A null value here still emits the element, marked xsi:nil="true"; numeroSerie and
        /// numeroImei behave the same way.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public double? montoDescuento;

        public double subTotal;

        [XmlElement(IsNullable = true)]
        public string numeroSerie;

        [XmlElement(IsNullable = true)]
        public string numeroImei;
    }

}

namespace LibreriaConexion.Invoices
{
    /// <summary>
    /// The invoice header; BuildCuf reads the nit, date, sector, number and point of sale from it, and
    /// writes the cuf back.
    /// </summary>
    public class InvoiceCompraVentaHeader
    {
        public string nitEmisor;
        public string razonSocialEmisor;
        public long numeroFactura;
        public string cuf;
        public string cufd;
        public int codigoSucursal;
        public int? codigoPuntoVenta;
        public System.DateTime fechaEmision;
        public int codigoDocumentoSector;
    }

}

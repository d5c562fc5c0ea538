/*
 * Checks the cuf and its mod-11 digit offline, from fixed header values and a fixed control code,
 * with no service involved.
 */
using System;
using LibreriaConexion.Invoices;
using Xunit;

namespace LibreriaConexion.Tests
{
    public class InvoiceCompraVentaTests
    {
        [Fact]
        public void BuildCuf_DaLosCamposConSuDigitoEnHexMasElCodigoDeControl()
        {
            var invoice = new InvoiceCompraVenta();
            invoice.cabecera.nitEmisor = "1234567";
            invoice.cabecera.fechaEmision = new DateTime(2026, 12, 14, 20, 9, 44, 123);
            invoice.cabecera.codigoDocumentoSector = 1;
            invoice.cabecera.numeroFactura = 5;
            invoice.cabecera.codigoPuntoVenta = 0;

            invoice.BuildCuf(0, 2, 1, 1, "A1B2C3");

            // 0000001234567 20261214200944123 0000 2 1 1 01 0000000005 0000, mod 11 digit 1, in hex.
            Assert.Equal("159ffda51863147973cfdcaf9de49325988c2121A1B2C3", invoice.cabecera.cuf);
        }

        /// <summary>
        /// Weights run from the rightmost digit starting at 2; a remainder of 10 is not one digit,
        /// so the result must be "1".
        /// </summary>
        [Fact]
        public void CalculaDigitoMod11_ConRestoDiezDaUno()
        {
            // 3*2 + 0*3 + 1*4 = 10.
            Assert.Equal("1", new InvoiceCompraVenta().CalculaDigitoMod11("103", 1, 9, false));
        }
    }
}

/*
 * Holds one purchase-sale invoice as a header plus detail lines and derives its CUF. BuildCuf
 * joins header fields and caller codes into a digit string and appends a CalculaDigitoMod11 check
 * digit. It then converts the number to hexadecimal, appends codigoControl and stores the result
 * in cabecera.cuf, so the header must be filled first.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Xml;
using System.Xml.Serialization;
using LibreriaConexion.conexiones;
using LibreriaConexion.Classes;
using LibreriaConexion.Enums;
using LibreriaConexion.Responses;
using LibreriaConexion.Requests;

namespace LibreriaConexion.Invoices
{
    public class InvoiceCompraVenta : SiatObject
    {
        public InvoiceCompraVentaHeader cabecera;

        /// <summary>
        /// Each list item serializes as a sibling detalle element, with no wrapper element.
        /// </summary>
        [XmlElement]
        public List<InvoiceCompraVentaDetail> detalle;
        /// <summary>
        /// BuildCuf dereferences cabecera, so the constructor creates it and the list up front.
        /// </summary>
        public InvoiceCompraVenta()
        {
            cabecera = new InvoiceCompraVentaHeader();
            detalle = new List<InvoiceCompraVentaDetail>();
        }

        public void BuildCuf(int sucursalNro, int modalidad, int tipoEmision, int tipoFactura, string codigoControl)
        {
            // un codigo fiscal es conformado por los datos propios del contribuyente y el control de la emision:
            //    - NIT del que emite
            //    - Nro de sucursal
            //    - tipo de emision
            //    - nro de factura
            //    - codigo de control

            var nitEmisor = cabecera.nitEmisor.ToString().PadLeft(13, '0');
            // PadLeft never truncates, so a value longer than its width shifts every later
            // position in the string.
            var sucursal = sucursalNro.ToString().PadLeft(4, '0');
            var sector = cabecera.codigoDocumentoSector.ToString().PadLeft(2, '0');
            var nroFactura = cabecera.numeroFactura.ToString().PadLeft(10, '0');
            var pos = cabecera.codigoPuntoVenta.ToString().PadLeft(4, '0');
            var fechaEmision = cabecera.fechaEmision.ToString("yyyyMMddHHmmssfff");

            // modalidad, tipoEmision and tipoFactura go in unpadded; with single-digit codes the
            // string has 13+17+4+1+1+1+2+10+4 = 53 digits.
            var CUF = $"{nitEmisor}{fechaEmision}{sucursal}{modalidad}" +
                $"{tipoEmision}{tipoFactura}{sector}{nroFactura}{pos}";

            var checkSum = CalculaDigitoMod11(CUF, 1, 9, false);
            // Hex formatting of a positive BigInteger adds a leading 0 when the top hex digit is 8
            // or more; for example, 255 gives "0ff".
            cabecera.cuf = BigInteger.Parse(CUF.TrimStart('0') + checkSum)
                .ToString("x") + codigoControl;
        }

        public string CalculaDigitoMod11(string cadena, int numDig, int limMult, bool x10)
        {
            // Without x10, only one check digit is produced, whatever numDig says.
            if (!x10)
                numDig = 1;

            for (var n = 1; n <= numDig; n++)
            {
                var suma = 0;
                var mult = 2;
                // Weights run from 2 to limMult starting at the rightmost digit, then restart at
                // 2. For example, "123" with limMult 9 sums 3×2 + 2×3 + 1×4 = 16, and 16 % 11 = 5
                // gives "5". A non-digit character makes int.Parse throw.
                for (var i = cadena.Length - 1; i >= 0; i--)
                {
                    var cad = int.Parse(cadena[i].ToString());
                    suma += mult * cad;
                    if (++mult > limMult) mult = 2;
                }

                var digito = !x10 ? suma % 11 : suma * 10 % 11 % 10;

                // A remainder of 10 is written as "1"; each appended digit takes part in the next
                // round's sum.
                if (digito == 10) cadena += "1";
                if (digito == 11) cadena += "0";
                if (digito < 10) cadena += digito.ToString();
            }

            return cadena.Substring(cadena.Length - numDig);
        }

        /// <summary>
        /// Every branch returns the same LinksConexion property, so the result is whatever Links
        /// last stored, or null before any call.
        /// </summary>
        public string GetEndpoint(int ambiente, int modalidad)
        {
            if (cabecera.codigoDocumentoSector == 1 && ambiente == (int)Ambientes.AMBIENTE_PRODUCCION)
            {
                return LinksConexion.FacturacionCompraVentaComputarizadaElectronica;
            }
            else if (cabecera.codigoDocumentoSector == 1 && ambiente != (int)Ambientes.AMBIENTE_PRODUCCION)
            {
                return LinksConexion.FacturacionCompraVentaComputarizadaElectronica;
            }
            else if (modalidad == (int)ModalidadFacturacion.ELECTRONICA_EN_LINEA && ambiente != (int)Ambientes.AMBIENTE_PRODUCCION)
            {
                return LinksConexion.FacturacionCompraVentaComputarizadaElectronica;
            }
            else
            {
                return LinksConexion.FacturacionCompraVentaComputarizadaElectronica;
            }
           }
    }
}

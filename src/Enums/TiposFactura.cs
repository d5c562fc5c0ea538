/*
 * Invoice type codes, each a single digit when written as text.
 */
namespace LibreriaConexion.Enums
{
    public enum TiposFactura
    {
        FACTURA_COMPRA_VENTA =1,
        FACTURA_CON_CREDITO_FISCAL =1,
        FACTURA_SIN_CREDITO_FISCAL = 2 
    }
}

/*
 * Environment codes; InvoiceCompraVenta.GetEndpoint casts AMBIENTE_PRODUCCION to int to compare
 * it.
 */
namespace LibreriaConexion.Enums
{
    public enum Ambientes
    {
        AMBIENTE_PRODUCCION = 1,
        AMBIENTE_PRUEBAS = 2
    }
}

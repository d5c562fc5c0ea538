/*
 * Billing modality codes 1 to 3, compared as ints in GetEndpoint.
 */
namespace LibreriaConexion.Enums
{
    public enum ModalidadFacturacion
    {
        ELECTRONICA_EN_LINEA = 1,
        COMPUTARIZADA_EN_LINEA =2,
        PORTAL_WEB =3
    }
}

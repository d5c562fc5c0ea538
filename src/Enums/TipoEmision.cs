/*
 * Emission codes; single-digit values fit BuildCuf's unpadded tipoEmision slot.
 */
namespace LibreriaConexion.Enums
{
    public enum TipoEmision
    {
        EN_Linea =1,
        FUERA_LINEA =2
    }
}

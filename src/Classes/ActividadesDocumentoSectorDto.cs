// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Classes
{
    /// <summary>
    /// Plain data holder linking an activity code to a document-sector code and type.
    /// </summary>
    public class ActividadesDocumentoSectorDto
    {
        public string codigoActividad;
        public int codigoDocumentoSector;
        public string tipoDocumentoSector;
    }
}

// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Classes
{
    /// <summary>
    /// Extends MensajeServicio with a warning flag and file and detail numbers.
    /// </summary>
    public class MensajeRecepcion : MensajeServicio
    {
        public bool advertencia;

        public int numeroArchivo;
        public int numeroDetalle;
    }
}

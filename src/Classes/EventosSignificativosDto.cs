// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Classes
{
    /// <summary>
    /// descripcion and codigo come from MensajeServicio, alongside the event's own fields.
    /// </summary>
    public class EventosSignificativosDto : MensajeServicio
    {
        public int codigoEvento;

        public long codigoRecepcionEventoSignificativo;

        public string fechaFin;

        public string fechaInicio;
    }

}

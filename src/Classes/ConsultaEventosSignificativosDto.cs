// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Classes
{
    /// <summary>
    /// Event record whose start and end stay strings, so no date parsing or validation happens
    /// here.
    /// </summary>
    public class ConsultaEventosSignificativosDto
    {
        public int codigoEvento;

        public long codigoRecepcionEventoSignificativo;

        public string descripcion;

        public string fechaFin;

        public string fechaInicio;
    }

}

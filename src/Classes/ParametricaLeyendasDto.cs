// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Classes
{
    /// <summary>
    /// Pairs an activity code with a legend text, as plain fields only.
    /// </summary>
    public class ParametricaLeyendasDto
    {
        public string codigoActividad;

        public string descripcionLeyenda;
    }

}

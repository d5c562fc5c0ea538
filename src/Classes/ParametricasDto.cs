// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Classes
{
    /// <summary>
    /// Generic catalog entry made of an integer classifier code and its description.
    /// </summary>
    public class ParametricasDto
    {
        public int codigoClasificador;

        public string descripcion;
    }

}

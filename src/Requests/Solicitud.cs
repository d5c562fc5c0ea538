/*
 * Abstract base that gives every request SiatObject's XML serialization and binding.
 */
using System.Xml.Serialization;
using LibreriaConexion.Classes;
// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Requests
{
    public abstract class Solicitud : SiatObject
    {
    }
}

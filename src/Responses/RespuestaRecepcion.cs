/*
 * Declares reception fields and a list of MensajeRecepcion but, unlike the other response types
 * here, no FromRespuesta factory to build it from a Respuesta.
 */
using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    public class RespuestaRecepcion:SiatObject
    {
        public string codigoDescripcion;

        public string codigoEstado;

        public string codigoRecepcion;

        [XmlElement("mensajesList")]
        public List<MensajeRecepcion> mensajesList;

        public bool transaccion;
    }
}

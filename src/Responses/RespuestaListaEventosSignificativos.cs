using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    /// <summary>
    /// Root name is bound to RespuestaListaEventos, and the message list here is bound to
    /// MensajesList with a capital M, unlike the other responses.
    /// </summary>
    [XmlRoot("RespuestaListaEventos", Namespace = null)]
    public class RespuestaListaEventosSignificativos:SiatObject
    {
        [XmlElement("listaCodigos")]
        public List<ConsultaEventosSignificativosDto> listaCodigos;
        public bool transaccion;
        [XmlElement("MensajesList")]
        public MensajeServicio[] mensajesList;

        /// <summary>
        /// Maps the body's first child; it throws when callAction returned an empty Respuesta.
        /// </summary>
        public static RespuestaListaEventosSignificativos FromRespuesta(Respuesta res)
        {
            RespuestaListaEventosSignificativos rp = new RespuestaListaEventosSignificativos();

            rp.FromXElement(res.envelopBody.Elements().ToList()[0]);

            return rp;

        }
    }
}

using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    public class RespuestaListaEventos:SiatObject
    {
        /// <summary>
        /// The field name is bound as written; the matching XML element must use the same spelling.
        /// </summary>
        public int codigoRecepcionEventoSignificato;
        public bool transaccion;
        public List<EventosSignificativosDto> listaCodigos;
        [XmlElement("mensajesList")]
        public MensajeServicio[] mensajesList;

        /// <summary>
        /// Maps the first body child; a null or empty body throws rather than returning an
        /// empty list.
        /// </summary>
        public static RespuestaListaEventos FromRespuesta(Respuesta res)
        {
            RespuestaListaEventos rp = new RespuestaListaEventos();
            
            rp.FromXElement(res.envelopBody.Elements().ToList()[0]);

            return rp;
        }
    }
}

/*
 * Builds a RespuestaCuis from a Respuesta the way RespuestaCufd does, through the inherited
 * FromXElement; a null body or one with no child elements throws.
 */
using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace LibreriaConexion.Responses
{
    public class RespuestaCuis: SiatObject
    {
        public string codigo;
        public DateTime fechaVigencia;
        public bool transaccion;
        [XmlElement("mensajesList")]
        public MensajeServicio[] mensajeList;

        public static RespuestaCuis FromRespuesta(Respuesta res)
        {
            RespuestaCuis cuis = new RespuestaCuis();

            // Index 0 of Descendants is the first child element, as with Elements().
            cuis.FromXElement(res.envelopBody.Descendants().ToList()[0]);

            return cuis;
        }
    }
}

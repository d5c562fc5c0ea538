using LibreriaConexion.Classes;
using System;
using System.Linq;

namespace LibreriaConexion.Responses
{
    public class RespuestaFechaHora:SiatObject
    {
        public bool transaccion;
        public DateTime fechaHora;
        /// <summary>
        /// Maps the body's first child; a null body throws.
        /// </summary>
        public static RespuestaFechaHora FromRespuesta(Respuesta res)
        {
            RespuestaFechaHora rp = new RespuestaFechaHora();

            rp.FromXElement(res.envelopBody.Elements().ToList()[0]);
            return rp;
        }
    }
}

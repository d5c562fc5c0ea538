/*
 * Holds configuration values for a billing system and taxpayer; the Serializable attribute lets
 * runtime serializers copy instances.
 */
using System;

namespace LibreriaConexion.Classes
{
    [System.SerializableAttribute()]
    public class SiatConfig
    {
        public string nombreSistema;
        public string codigoSistema;
        public string tipó;
        public string nit;
        public string razonSocial;
        public int modalidad;
        public int ambiente;
        public string tokenDelegado;
    }
}

/*
 * Provides an AddHeader method that writes a trace line, then one line per field the reflection
 * query returns for the runtime type.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;

namespace LibreriaConexion.Classes
{
    public class SoapClient
    {
        public SoapClient(string wsdl, string ns)
        {
        }

        public void AddHeader()
        {
            Console.WriteLine("SoapClient.AddHeader");
            foreach (var member in GetType().GetFields(BindingFlags.NonPublic)) Console.WriteLine("memeber:{0}", member.Name);
        }
    }
}

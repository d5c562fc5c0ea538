/*
 * Carries a single action string as a public field.
 */
namespace LibreriaConexion.Classes
{
    public class SoapAction
    {
        public string action;
    }
}

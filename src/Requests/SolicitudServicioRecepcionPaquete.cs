namespace LibreriaConexion.Requests
{
    public class SolicitudServicioRecepcionPaquete : SolicitudRecepcionFactura
    {
        /// <summary>
        ///     codigo de autorizacion de la factura
        /// </summary>
        public string cafc;

        /// <summary>
        ///     cantidad de facturas incluidas en el paquete
        /// </summary>
        public int cantidadFacturas;

        /// <summary>
        /// The event code is a long here, unlike the int codes used elsewhere.
        /// </summary>
        public long codigoEvento;
    }
}

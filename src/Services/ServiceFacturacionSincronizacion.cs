/*
 * Calls the FacturacionSincronizacion SOAP endpoint with one async method per action, reusing the
 * envelope building and transport of the ServiceSiat base class. Each sync method takes puntoVenta
 * and codigoSucursal, combines them in BuildData with ambiente, codigoSistema, cuis and nit
 * already held in the base fields, and sends the request through callAction under a fixed action
 * name. It then maps the returned body with the FromRespuesta of the matching response type.
 * SetConfig and the cuis field must therefore be set before these calls, and any fault, transport
 * or parsing error reaches the caller as an exception.
 */
using LibreriaConexion.conexiones;
using LibreriaConexion.Requests;
using LibreriaConexion.Responses;
using System;
using System.Threading.Tasks;

namespace LibreriaConexion.Services
{
    public class ServiceFacturacionSincronizacion : ServiceSiat
    {
        public ServiceFacturacionSincronizacion()
        {
            // The endpoint is the one LinksConexion holds when the instance is made, the pilot
            // server's while it is unset; the base class reads it on every call.
            this.wsdl = LinksConexion.SincronizacionDatos ?? "https://pilotosiatservicios.impuestos.gob.bo/v2/FacturacionSincronizacion?wsdl";
        }
        /// <summary>
        /// Fills a SolicitudSincronizacion from the two arguments plus base fields read at call
        /// time; SetConfig supplies ambiente, codigoSistema and nit, but cuis stays null until the
        /// caller assigns it directly, since SetConfig never sets it.
        /// </summary>
        protected SolicitudSincronizacion BuildData(int puntoVenta, int codigoSucursal)
        {
            return new SolicitudSincronizacion()
            {
                codigoAmbiente = ambiente,
                codigoPuntoVenta = puntoVenta,
                codigoSistema = codigoSistema,
                codigoSucursal = codigoSucursal,
                cuis = cuis,
                nit = nit
            };
        }
        /// <summary>
        /// Uses no BuildData fields: callAction recognizes this action name and empties the body
        /// element, so only the namespaced verificarComunicacion element with no content goes out.
        /// </summary>
        public async Task<RespuestaVerificarComunicacion> verificarComunicacion()
        {
            SolicitudVerificarComunicacion data = new SolicitudVerificarComunicacion();
            Respuesta respuesta = await callAction("verificarComunicacion", data);
            return RespuestaVerificarComunicacion.FromRespuesta(respuesta);
        }
        /// <summary>
        /// Like every sync method below, this builds the request, awaits callAction and parses with
        /// FromRespuesta; a SiatException for a SOAP fault, and index or null errors from parsing a
        /// body with no child elements, propagate unchanged.
        /// </summary>
        public async Task<RespuestaListaParametricas> sincronizarParametricaMotivoAnulacion(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarParametricaMotivoAnulacion", data);
            return RespuestaListaParametricas.FromRespuesta(respuesta);
        }
        /// <summary>
        /// Parses with RespuestaListaActividades, whose list holds ActividadesDto items instead of
        /// ParametricasDto.
        /// </summary>
        public async Task<RespuestaListaActividades> sincronizarActividades(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarActividades", data);
            return RespuestaListaActividades.FromRespuesta(respuesta);
        }
        /// <summary>
        /// The reply maps to RespuestaFechaHora, a transaccion flag plus a fechaHora DateTime;
        /// puntoVenta and codigoSucursal still go into the request.
        /// </summary>
        public async Task<RespuestaFechaHora> sincronizarFechaHora(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarFechaHora", data);
            return RespuestaFechaHora.FromRespuesta(respuesta);
        }
        /// <summary>
        /// The method name differs from the action it sends: the wire action is
        /// sincronizarParametricaTipoPuntoVenta, so renaming the method leaves the request
        /// unchanged, and only the string selects the remote operation.
        /// </summary>
        public async Task<RespuestaListaParametricas> sincronizarListaTIpoPuntoVenta(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarParametricaTipoPuntoVenta", data);
            return RespuestaListaParametricas.FromRespuesta(respuesta);
        }
        /// <summary>
        /// Likewise sends sincronizarParametricaTipoHabitacion, not the method's own name.
        /// </summary>
        public async Task<RespuestaListaParametricas> sincronizarListaTIpoHabitacion(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarParametricaTipoHabitacion", data);
            return RespuestaListaParametricas.FromRespuesta(respuesta);
        }
        /// <summary>
        /// Leyendas use their own response type, whose listaCodigos holds ParametricaLeyendasDto
        /// items and which declares no transaccion.
        /// </summary>
        public async Task<RespuestaListaParametricasLeyendas> sincronizarListaLeyendasFactura(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarListaLeyendasFactura", data);
            return RespuestaListaParametricasLeyendas.FromRespuesta(respuesta);
        }
        /// <summary>
        /// Parsed with RespuestaListaActividadesDocumentoSector, which exposes only its list, so
        /// the caller gets no transaccion flag from this call.
        /// </summary>
        public async Task<RespuestaListaActividadesDocumentoSector> sincronizarListaActividadesDocumentoSector(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarListaActividadesDocumentoSector", data);
            return RespuestaListaActividadesDocumentoSector.FromRespuesta(respuesta);
        }
        public async Task<RespuestaListaParametricas> sincronizarParametricaTipoDocumentoIdentidad(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarParametricaTipoDocumentoIdentidad", data);
            return RespuestaListaParametricas.FromRespuesta(respuesta);
        }
        public async Task<RespuestaListaParametricas> sincronizarParametricaUnidadMedida(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarParametricaUnidadMedida", data);
            return RespuestaListaParametricas.FromRespuesta(respuesta);
        }
        public async Task<RespuestaListaParametricas> sincronizarParametricaTipoDocumentoSector(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarParametricaTipoDocumentoSector", data);
            return RespuestaListaParametricas.FromRespuesta(respuesta);
        }
        public async Task<RespuestaListaParametricas> sincronizarParametricaTiposFactura(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarParametricaTiposFactura", data);
            return RespuestaListaParametricas.FromRespuesta(respuesta);
        }
        /// <summary>
        /// The action string spells MetodoPago with a capital P, unlike the method name; the string
        /// becomes the body element name the endpoint receives.
        /// </summary>
        public async Task<RespuestaListaParametricas> sincronizarParametricaTipoMetodopago(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarParametricaTipoMetodoPago", data);
            return RespuestaListaParametricas.FromRespuesta(respuesta);
        }
        /// <summary>
        /// Service messages come back as the shared parametric type, not as MensajeServicio items.
        /// </summary>
        public async Task<RespuestaListaParametricas> sincronizarListaMensajesServicios(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarListaMensajesServicios", data);
            return RespuestaListaParametricas.FromRespuesta(respuesta);
        }
        /// <summary>
        /// This action's reply is parsed as RespuestaListaParametricas, not RespuestaListaEventos
        /// or RespuestaListaEventosSignificativos, so callers receive ParametricasDto items.
        /// </summary>
        public async Task<RespuestaListaParametricas> sincronizarParametricaEventosSignificativos(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarParametricaEventosSignificativos", data);
            return RespuestaListaParametricas.FromRespuesta(respuesta);
        }
        /// <summary>
        /// Products use RespuestaListaProductos, whose listaCodigos holds ProductosDto items and
        /// which has no transaccion field.
        /// </summary>
        public async Task<RespuestaListaProductos> sincronizarListaProductosServicios(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarListaProductosServicios", data);
            return RespuestaListaProductos.FromRespuesta(respuesta);
        }
        public async Task<RespuestaListaParametricas> sincronizarParametricaTipoEmision(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarParametricaTipoEmision", data);
            return RespuestaListaParametricas.FromRespuesta(respuesta);
        }
        public async Task<RespuestaListaParametricas> sincronizarParametricaPaisOrigen(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarParametricaPaisOrigen", data);
            return RespuestaListaParametricas.FromRespuesta(respuesta);
        }
        /// <summary>
        /// The last sync method follows the same pattern; none of them retries, so one failed call
        /// surfaces as an exception to the caller.
        /// </summary>
        public async Task<RespuestaListaParametricas> sincronizarParametricaTipoMoneda(int puntoVenta,
            int codigoSucursal)
        {
            SolicitudSincronizacion data = BuildData(puntoVenta, codigoSucursal);

            Respuesta respuesta = await callAction("sincronizarParametricaTipoMoneda", data);
            return RespuestaListaParametricas.FromRespuesta(respuesta);
        }
    }
}

/*
 * Wraps the operations service: registering and querying significant events, registering, listing
 * and closing points of sale, and closing system operations. Each method builds its request type
 * and passes it, with an action name, to the inherited callAction, then converts the reply through
 * the matching FromRespuesta. All but RegistroPuntoVenta fill ambiente, codigoSistema and nit from
 * inherited state. The constructor fixes wsdl to the operations link, and no method here changes
 * it.
 */
using LibreriaConexion.conexiones;
using LibreriaConexion.Requests;
using LibreriaConexion.Responses;
using System;
using System.Threading.Tasks;

namespace LibreriaConexion.Services
{
    public class ServiceFacturacionOperaciones : ServiceSiat
    {
        public ServiceFacturacionOperaciones()
        {
            wsdl = LinksConexion.ServicioOperaciones;
        }


        /// <summary>
        /// The event is reported under the inherited current cufd, while cufdEvento names the code
        /// given as argument. Both times are passed on as strings unchanged, with no parsing or
        /// format check here.
        /// </summary>
        public async Task<RespuestaListaEventos> RegistroEventosSignificativos(int codigoMotivoEvento,string descripcion, string cufdEvento, int codigoPuntoVenta, string fechaInicio, string fechaFin, int codigoSucursal)
        {
            var data = new SolicitudEventoSignificativo
            {
                codigoAmbiente = ambiente,
                codigoMotivoEvento = codigoMotivoEvento,
                codigoPuntoVenta = codigoPuntoVenta,
                codigoSistema = codigoSistema,
                codigoSucursal = codigoSucursal,
                cufd = cufd,
                cufdEvento = cufdEvento,
                cuis = cuis,
                descripcion = descripcion,
                nit = nit,
                fechaHoraInicioEvento = fechaInicio,
                fechaHoraFinEvento = fechaFin,
            };

            return RespuestaListaEventos.FromRespuesta(await callAction("registroEventoSignificativo", data));
        }

        /// <summary>
        /// Every field comes from the parameters and none from inherited state, so this works with
        /// values other than the instance's own.
        /// </summary>
        public async Task<RespuestaRegistroPuntoVenta> RegistroPuntoVenta(int codigoAmbiente, int codigoModalidad, string codigoSistema, int codigoSucursal, int codigoTipoPuntoVenta, string cuis, string descripcion, string nit, string nombrePuntoVenta)
        {
            var data = new SolicitudRegistroPuntoVenta
            {
                codigoAmbiente = codigoAmbiente,
                codigoModalidad = codigoModalidad,
                codigoSistema = codigoSistema,
                codigoSucursal = codigoSucursal,
                codigoTipoPuntoVenta = codigoTipoPuntoVenta,
                cuis = cuis,
                descripcion = descripcion,
                nit = nit,
                nombrePuntoVenta = nombrePuntoVenta
            };

            return RespuestaRegistroPuntoVenta.FromRespuesta(await callAction("registroPuntoVenta", data));
        }

        /// <summary>
        /// cufd and cuis are taken from the arguments, so events can be queried under codes other
        /// than the instance's current ones; the date string is sent as given.
        /// </summary>
        public async Task<RespuestaListaEventosSignificativos> consultaEventoSignificativo(int puntoVenta,int codigoSucursal, string cufd, string cuis, string fechaEvento)
        {
            var data = new SolicitudConsultaEvento
            {
                codigoAmbiente = ambiente,
                codigoPuntoVenta = puntoVenta,
                codigoSistema = codigoSistema,
                codigoSucursal = codigoSucursal,
                cufd = cufd,
                cuis = cuis,
                fechaEvento = fechaEvento,
                nit = nit
            };

            return RespuestaListaEventosSignificativos.FromRespuesta(await callAction("consultaEventoSignificativo", data));
        }

        /// <summary>
        /// Lists points of sale by sucursal only, using the inherited cuis.
        /// </summary>
        public async Task<RespuestaConsultaPuntoVenta> consultaPuntoVenta(int codigoSucursal)
        {
            var data = new SolicitudConsultaPuntoVenta
            {
                codigoAmbiente = ambiente,
                codigoSistema = codigoSistema,
                codigoSucursal = codigoSucursal,
                cuis = cuis,
                nit = nit

            };

            return RespuestaConsultaPuntoVenta.FromRespuesta(await callAction("consultaPuntoVenta", data));
        }

        /// <summary>
        /// The cuis is passed in rather than read from the instance.
        /// </summary>
        public async Task<RespuestaCierrePuntoVenta> cierrePuntoVenta(int codigoPuntoVenta, int codigoSucursal, string cuis)
        {
            var data = new SolicitudCierrePuntoVenta
            {
                codigoAmbiente = ambiente,
                codigoPuntoVenta = codigoPuntoVenta,
                codigoSistema = codigoSistema,
                codigoSucursal = codigoSucursal,
                cuis = cuis,
                nit = nit
            };

            return RespuestaCierrePuntoVenta.FromRespuesta(await callAction("cierrePuntoVenta", data));
        }

        /// <summary>
        /// Unlike cierrePuntoVenta, this request also carries the inherited modalidad.
        /// </summary>
        public async Task<RespuestaCierreOperaciones> CierreOperacionesSistema(int codigoPuntoVenta, int codigoSucursal, string cuis)
        {
            var data = new SolicitudCierreOperaciones
            {
                codigoAmbiente = ambiente,
                codigoModalidad = modalidad,
                codigoPuntoVenta = codigoPuntoVenta,
                codigoSistema = codigoSistema,
                codigoSucursal = codigoSucursal,
                cuis = cuis,
                nit = nit
            };

            return RespuestaCierreOperaciones.FromRespuesta(await callAction("cierreOperacionesSistema", data));
        }
    }
}

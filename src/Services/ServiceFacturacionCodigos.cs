/*
 * Builds requests for the code-issuing service and hands each one, with its action name, to the
 * inherited callAction, turning the reply into a typed response through that type's FromRespuesta.
 * ObtenerCuis takes every identifying value as a parameter. obtenerCufd and verificarNit fill
 * ambiente, modalidad, codigoSistema, nit and cuis from inherited state, so those must already
 * hold valid values before either is called.
 */
using LibreriaConexion.conexiones;
using LibreriaConexion.Requests;
using LibreriaConexion.Responses;
using System;
using System.Threading.Tasks;

namespace LibreriaConexion.Services
{
    public class ServiceFacturacionCodigos : ServiceSiat
    {
        public ServiceFacturacionCodigos()
        {
            // When the configured link is null, a fixed endpoint address is used instead.
            wsdl = LinksConexion.ServicioObtencionCodigos ?? "https://pilotosiatservicios.impuestos.gob.bo/v2/FacturacionCodigos?wsdl";
        }

        /// <summary>
        /// The answer is only returned; nothing here stores the new CUIS in the inherited cuis
        /// field.
        /// </summary>
        public async Task<RespuestaCuis> ObtenerCuis(int codigoAmbiente, int codigoModalidad, int puntoVenta, string codigoSistema, int codigoSucursal, string nit)
        {
            var data = new SolicitudCuis
            {
                codigoAmbiente = codigoAmbiente,
                codigoModalidad = codigoModalidad,
                codigoPuntoVenta = puntoVenta,
                codigoSistema = codigoSistema,
                codigoSucursal = codigoSucursal,
                nit = nit
            };

            return RespuestaCuis.FromRespuesta(await callAction("cuis", data));
        }
        public async Task<RespuestaCufd> obtenerCufd(int puntoVenta,int codigoSucursal)
        {
            var data = new SolicitudCufd
            {
                codigoAmbiente = ambiente,
                codigoModalidad = modalidad,
                codigoPuntoVenta = puntoVenta,
                codigoSistema = codigoSistema,
                codigoSucursal = codigoSucursal,
                nit = nit,
                cuis = cuis
            };

            return RespuestaCufd.FromRespuesta(await callAction("cufd", data));
        }
        public async Task<RespuestaVerificarNit> verificarNit(int codigoSucursal,string nitVerificacion)
        {
            var data = new SolicitudVerificarNit
            {
                codigoAmbiente = ambiente,
                codigoModalidad = modalidad,
                codigoSistema = codigoSistema,
                codigoSucursal = codigoSucursal,
                nit = nit,
                cuis = cuis,
                nitVerificacion = nitVerificacion
            };

            return RespuestaVerificarNit.FromRespuesta(await callAction("verificarNit", data));
        }
        /// <summary>
        /// The request is sent with no fields set.
        /// </summary>
        public async Task<RespuestaVerificarComunicacion> verificarComunicacion()
        {
            var data = new SolicitudVerificarComunicacion();

            return RespuestaVerificarComunicacion.FromRespuesta(await callAction("verificarComunicacion", data));
        }

    }
}

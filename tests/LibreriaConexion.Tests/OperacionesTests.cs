/*
 * Registers and queries significant events and points of sale, and closes points and system
 * operations, through ServiceFacturacionOperaciones built by the SiatFixture. Each point-of-sale
 * test opens a fresh point through RegistrarPuntoVenta, so none depends on another test's points.
 * The closing test uses the 1, 0 pair, so the cuis it closes comes from a pair no other test asks
 * for.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LibreriaConexion.Requests;
using LibreriaConexion.Services;
using Xunit;

namespace LibreriaConexion.Tests
{
    [Collection("Siat")]
    public class OperacionesTests
    {
        /// <summary>
        /// Event times are passed as strings in this layout, down to milliseconds.
        /// </summary>
        private const string Formato = "yyyy-MM-ddTHH:mm:ss.fff";
        private readonly SiatFixture siat;

        public OperacionesTests(SiatFixture siat)
        {
            this.siat = siat;
        }

        [Fact]
        public async Task RegistroEventosSignificativos_DaUnCodigoDeRecepcion()
        {
            var operaciones = await siat.Servicio<ServiceFacturacionOperaciones>(0, 0);
            var inicio = DateTime.Now.AddMinutes(-30);

            var evento = await operaciones.RegistroEventosSignificativos(2, "sin servicio web", operaciones.cufd, 0,
                inicio.ToString(Formato), inicio.AddMinutes(10).ToString(Formato), 0);
            // Start and end are swapped; the service must refuse the reversed window with
            // messages.
            var alReves = await operaciones.RegistroEventosSignificativos(2, "sin servicio web", operaciones.cufd, 0,
                inicio.AddMinutes(10).ToString(Formato), inicio.ToString(Formato), 0);

            Assert.True(evento.transaccion);
            Assert.True(evento.codigoRecepcionEventoSignificato > 0);
            Assert.False(alReves.transaccion);
            Assert.NotEmpty(alReves.mensajesList);
        }

        [Fact]
        public async Task ConsultaEventoSignificativo_EncuentraElEventoRegistrado()
        {
            var operaciones = await siat.Servicio<ServiceFacturacionOperaciones>(0, 0);
            var inicio = DateTime.Now.AddMinutes(-5);
            var evento = await operaciones.RegistroEventosSignificativos(1, "corte de internet", operaciones.cufd, 0,
                inicio.ToString(Formato), DateTime.Now.ToString(Formato), 0);

            // Queried by the event's start time; exactly one listed event must carry the reception
            // code just registered, with its code and description intact.
            var consulta = await operaciones.consultaEventoSignificativo(0, 0, operaciones.cufd, operaciones.cuis, inicio.ToString(Formato));

            Assert.True(consulta.transaccion);
            var encontrado = Assert.Single(consulta.listaCodigos, e => e.codigoRecepcionEventoSignificativo == evento.codigoRecepcionEventoSignificato);
            Assert.Equal(1, encontrado.codigoEvento);
            Assert.Equal("corte de internet", encontrado.descripcion);
        }

        /// <summary>
        /// Builds the service for 2, 0 and registers a point with the given nombre. The new
        /// codigoPuntoVenta comes back as a string, and a failed registration fails the calling
        /// test here.
        /// </summary>
        private async Task<(ServiceFacturacionOperaciones, string)> RegistrarPuntoVenta(string nombre)
        {
            var operaciones = await siat.Servicio<ServiceFacturacionOperaciones>(2, 0);
            var registro = await operaciones.RegistroPuntoVenta(2, 2, operaciones.codigoSistema, 2, 5, operaciones.cuis, "caja", operaciones.nit, nombre);
            Assert.True(registro.transaccion);
            return (operaciones, registro.codigoPuntoVenta);
        }

        [Fact]
        public async Task RegistroPuntoVenta_AbreElSiguienteNumeroDeLaSucursal()
        {
            var (_, primero) = await RegistrarPuntoVenta("Caja A");
            var (_, segundo) = await RegistrarPuntoVenta("Caja B");

            // Two registrations in a row under the same 2 must get consecutive numbers, for
            // example 4 then 5.
            Assert.Equal(int.Parse(primero) + 1, int.Parse(segundo));
        }

        [Fact]
        public async Task ConsultaPuntoVenta_ListaElPuntoRegistrado()
        {
            var (operaciones, numero) = await RegistrarPuntoVenta("Caja Consulta");

            var consulta = await operaciones.consultaPuntoVenta(2);

            Assert.True(consulta.transaccion);
            var punto = Assert.Single(consulta.listaPuntoVenta, p => p.codigoPuntoVenta == numero);
            Assert.Equal("Caja Consulta", punto.nombrePuntoVenta);
            Assert.Equal("PUNTO DE VENTA CAJEROS", punto.tipoPuntoVenta);
        }

        [Fact]
        public async Task CierrePuntoVenta_LoSacaDeLaLista()
        {
            var (operaciones, numero) = await RegistrarPuntoVenta("Caja Cierre");

            var cierre = await operaciones.cierrePuntoVenta(int.Parse(numero), 2, operaciones.cuis);
            // Closing the same point a second time must be refused with messages.
            var otraVez = await operaciones.cierrePuntoVenta(int.Parse(numero), 2, operaciones.cuis);

            Assert.True(cierre.transaccion);
            Assert.DoesNotContain((await operaciones.consultaPuntoVenta(2)).listaPuntoVenta, p => p.codigoPuntoVenta == numero);
            Assert.False(otraVez.transaccion);
            Assert.NotEmpty(otraVez.mensajesList);
        }

        [Fact]
        public async Task CierreOperacionesSistema_DejaSinVigenciaAlCuis()
        {
            var operaciones = await siat.Servicio<ServiceFacturacionOperaciones>(1, 0);
            var codigos = siat.Servicio<ServiceFacturacionCodigos>();
            // Given the operaciones cuis so the cufd request below runs under the cuis about to be
            // closed.
            codigos.cuis = operaciones.cuis;

            var cierre = await operaciones.CierreOperacionesSistema(0, 1, operaciones.cuis);

            Assert.True(cierre.transaccion);
            Assert.False((await codigos.obtenerCufd(0, 1)).transaccion);
            // After the closing, the same cuis must also fail the event query.
            var consulta = await operaciones.consultaEventoSignificativo(0, 1, operaciones.cufd, operaciones.cuis, DateTime.Now.ToString(Formato));
            Assert.False(consulta.transaccion);
            Assert.NotEmpty(consulta.mensajesList);
            var leida = new SolicitudCierreOperaciones();
            // Round-trips the request through ToXml and FromXElement to check that nit survives.
            leida.FromXElement(new SolicitudCierreOperaciones { nit = operaciones.nit }.ToXml());
            Assert.Equal(operaciones.nit, leida.nit);
        }
    }
}

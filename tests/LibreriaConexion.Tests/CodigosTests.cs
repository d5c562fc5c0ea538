/*
 * Tests the codes service through the shared SiatFixture. Each test takes a service either
 * directly or by awaiting the overload given two zeros, calls one operation and checks
 * transaccion, the codes returned and the messages. Most pair a good request with one the service
 * must refuse.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Linq;
using LibreriaConexion.Classes;
using LibreriaConexion.Exceptions;
using LibreriaConexion.Services;
using Xunit;

namespace LibreriaConexion.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another and hands them the same SiatFixture
    /// instance, so state kept by the fixture carries over between these classes.
    /// </summary>
    [Collection("Siat")]
    public class CodigosTests
    {
        private readonly SiatFixture siat;

        public CodigosTests(SiatFixture siat)
        {
            this.siat = siat;
        }

        [Fact]
        public async Task VerificarComunicacion_ContestaEnAmbosServicios()
        {
            Assert.True((await siat.Servicio<ServiceFacturacionCodigos>().verificarComunicacion()).transaccion);
            var respuesta = await siat.Servicio<ServiceFacturacionSincronizacion>().verificarComunicacion();
            Assert.True(respuesta.transaccion);
            Assert.NotEmpty(respuesta.mensajeList);
        }

        [Fact]
        public async Task ObtenerCuis_DaUnCodigoSoloAlContribuyenteDelSistema()
        {
            var codigos = siat.Servicio<ServiceFacturacionCodigos>();
            var contribuyente = siat.datos.contribuyente;

            var cuis = await codigos.ObtenerCuis(2, 2, 0, contribuyente.codigoSistema, 0, contribuyente.nit);
            // Same call with only the nit changed to one that is not the contribuyente's; the
            // refusal must come back as transaccion false with a null codigo and messages, not as
            // an exception.
            var ajeno = await codigos.ObtenerCuis(2, 2, 0, contribuyente.codigoSistema, 0, "999999");

            Assert.True(cuis.transaccion);
            Assert.False(string.IsNullOrEmpty(cuis.codigo));
            Assert.True(cuis.fechaVigencia > DateTime.Now);
            Assert.False(ajeno.transaccion);
            Assert.Null(ajeno.codigo);
            Assert.NotEmpty(ajeno.mensajeList);
        }

        [Fact]
        public async Task ObtenerCufd_PideElCuisDeEsaSucursalYPuntoDeVenta()
        {
            var codigos = await siat.Servicio<ServiceFacturacionCodigos>(0, 0);

            var cufd = await codigos.obtenerCufd(0, 0);
            // Differs from the 0, 0 pair the service was built with only in the first argument,
            // and the service must refuse it.
            var otroPunto = await codigos.obtenerCufd(1, 0);

            Assert.True(cufd.transaccion);
            Assert.False(string.IsNullOrEmpty(cufd.codigo));
            Assert.False(string.IsNullOrEmpty(cufd.codigoControl));
            Assert.False(string.IsNullOrEmpty(cufd.direccion));
            Assert.False(otroPunto.transaccion);
        }

        [Fact]
        public async Task VerificarNit_DistingueUnNumeroConocidoDeUnoDesconocido()
        {
            var codigos = await siat.Servicio<ServiceFacturacionCodigos>(0, 0);

            var conocido = await codigos.verificarNit(0, siat.datos.nitsConocidos[1]);
            var desconocido = await codigos.verificarNit(0, "777");

            Assert.True(conocido.transaccion);
            Assert.NotEmpty(conocido.mensajesList);
            Assert.False(desconocido.transaccion);
            Assert.NotEmpty(desconocido.mensajesList);
        }

        [Fact]
        public async Task UnFallo_SeRegistraYLlegaAlLlamadorComoSiatException()
        {
            var codigos = siat.Servicio<ServiceFacturacionCodigos>();
            // The service does not accept this token and answers with a fault, which must be
            // written to the console and raised as SiatException carrying the parsed fault.
            codigos.token = "otro";
            var salida = new StringWriter();
            TextWriter consola = Console.Out;
            // Console.Out is process-wide, so the finally block restores it and a failed assertion
            // does not leave later output captured in salida.
            Console.SetOut(salida);
            try
            {
                var error = await Assert.ThrowsAsync<SiatException>(() => codigos.verificarComunicacion());
                Assert.Equal("Token invalido", error.fault.faultstring);
            }
            finally
            {
                Console.SetOut(consola);
            }
            Assert.Contains("Token invalido", salida.ToString());
            var fault = new SiatFault();
            // Parses a fault element directly, so reading faultstring is checked apart from the
            // service.
            fault.FromXElement(XElement.Parse("<soap:Fault xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><faultcode>soap:Client</faultcode><faultstring>Token invalido</faultstring></soap:Fault>"));
            Assert.Equal("Token invalido", fault.faultstring);
        }
    }
}

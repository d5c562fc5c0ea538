/*
 * Compares every catalogue the synchronisation service returns with the expected lists in
 * siat.datos.catalogos, field by field. Each list is joined with "|" on both sides, so one string
 * comparison checks values, order and count together. The tests take the service for the 0, 0
 * pair, except the last, which sets a cuis the service never issued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LibreriaConexion.Responses;
using LibreriaConexion.Services;
using Xunit;

namespace LibreriaConexion.Tests
{
    [Collection("Siat")]
    public class SincronizacionTests
    {
        private readonly SiatFixture siat;

        public SincronizacionTests(SiatFixture siat)
        {
            this.siat = siat;
        }

        /// <summary>
        /// Reads the field campo of each expected item in the catalogue under accion, as text, and
        /// joins them with "|"; for example, items with descripcion A and B give "A|B".
        /// </summary>
        private string Catalogo(string accion, string campo)
        {
            return string.Join("|", siat.datos.catalogos[accion].Select(item => item[campo].ToString()));
        }

        [Fact]
        public async Task CatalogosParametricos_CadaMetodoRecibeElSuyo()
        {
            var s = await siat.Servicio<ServiceFacturacionSincronizacion>(0, 0);
            // Keys are the catalogue names in the expected data, and several methods are named
            // differently from them, such as sincronizarListaTIpoPuntoVenta for
            // sincronizarParametricaTipoPuntoVenta, so each entry checks that a method is wired to
            // its own catalogue.
            var metodos = new Dictionary<string, Func<int, int, Task<RespuestaListaParametricas>>>
            {
                ["sincronizarParametricaMotivoAnulacion"] = s.sincronizarParametricaMotivoAnulacion,
                ["sincronizarParametricaTipoPuntoVenta"] = s.sincronizarListaTIpoPuntoVenta,
                ["sincronizarParametricaTipoHabitacion"] = s.sincronizarListaTIpoHabitacion,
                ["sincronizarParametricaTipoDocumentoIdentidad"] = s.sincronizarParametricaTipoDocumentoIdentidad,
                ["sincronizarParametricaUnidadMedida"] = s.sincronizarParametricaUnidadMedida,
                ["sincronizarParametricaTipoDocumentoSector"] = s.sincronizarParametricaTipoDocumentoSector,
                ["sincronizarParametricaTiposFactura"] = s.sincronizarParametricaTiposFactura,
                ["sincronizarParametricaTipoMetodoPago"] = s.sincronizarParametricaTipoMetodopago,
                ["sincronizarListaMensajesServicios"] = s.sincronizarListaMensajesServicios,
                ["sincronizarParametricaEventosSignificativos"] = s.sincronizarParametricaEventosSignificativos,
                ["sincronizarParametricaTipoEmision"] = s.sincronizarParametricaTipoEmision,
                ["sincronizarParametricaPaisOrigen"] = s.sincronizarParametricaPaisOrigen,
                ["sincronizarParametricaTipoMoneda"] = s.sincronizarParametricaTipoMoneda,
            };
            foreach (var metodo in metodos)
            {
                var respuesta = await metodo.Value(0, 0);
                // The key is the failure message, naming which catalogue went wrong.
                Assert.True(respuesta.transaccion, metodo.Key);
                Assert.Equal(Catalogo(metodo.Key, "descripcion"), string.Join("|", respuesta.listaCodigos.Select(c => c.descripcion)));
                // string.Join turns the codigoClasificador values into text and the expected ones
                // come through ToString, so both compare as text.
                Assert.Equal(Catalogo(metodo.Key, "codigoClasificador"), string.Join("|", respuesta.listaCodigos.Select(c => c.codigoClasificador)));
            }
        }

        [Fact]
        public async Task Actividades()
        {
            // The inner await yields the service, the outer one the catalogue answer.
            var respuesta = await (await siat.Servicio<ServiceFacturacionSincronizacion>(0, 0)).sincronizarActividades(0, 0);

            Assert.True(respuesta.transaccion);
            Assert.Equal(Catalogo("sincronizarActividades", "codigoCaeb"), string.Join("|", respuesta.listaActividades.Select(a => a.codigoCaeb)));
            Assert.Equal(Catalogo("sincronizarActividades", "descripcion"), string.Join("|", respuesta.listaActividades.Select(a => a.descripcion)));
        }

        [Fact]
        public async Task ActividadesDocumentoSector()
        {
            var respuesta = await (await siat.Servicio<ServiceFacturacionSincronizacion>(0, 0)).sincronizarListaActividadesDocumentoSector(0, 0);

            // Both fields are compared, so a list with the right activities but a wrong sector
            // pairing fails.
            Assert.Equal(Catalogo("sincronizarListaActividadesDocumentoSector", "codigoActividad"),
                string.Join("|", respuesta.listaActividadesDocumentoSector.Select(a => a.codigoActividad)));
            Assert.Equal(Catalogo("sincronizarListaActividadesDocumentoSector", "codigoDocumentoSector"),
                string.Join("|", respuesta.listaActividadesDocumentoSector.Select(a => a.codigoDocumentoSector)));
        }

        [Fact]
        public async Task LeyendasFactura()
        {
            var respuesta = await (await siat.Servicio<ServiceFacturacionSincronizacion>(0, 0)).sincronizarListaLeyendasFactura(0, 0);

            Assert.Equal(Catalogo("sincronizarListaLeyendasFactura", "descripcionLeyenda"),
                string.Join("|", respuesta.listaCodigos.Select(l => l.descripcionLeyenda)));
        }

        [Fact]
        public async Task ProductosServicios()
        {
            var respuesta = await (await siat.Servicio<ServiceFacturacionSincronizacion>(0, 0)).sincronizarListaProductosServicios(0, 0);

            Assert.Equal(Catalogo("sincronizarListaProductosServicios", "codigoProducto"),
                string.Join("|", respuesta.listaCodigos.Select(p => p.codigoProducto)));
            Assert.Equal(Catalogo("sincronizarListaProductosServicios", "descripcionProducto"),
                string.Join("|", respuesta.listaCodigos.Select(p => p.descripcionProducto)));
        }

        [Fact]
        public async Task FechaHora_EsElRelojDelServicio()
        {
            var antes = DateTime.Now;
            var respuesta = await (await siat.Servicio<ServiceFacturacionSincronizacion>(0, 0)).sincronizarFechaHora(0, 0);

            Assert.True(respuesta.transaccion);
            // The service's time must fall between local readings taken before and after the call,
            // so this holds only while the service's clock agrees with this machine's.
            Assert.InRange(respuesta.fechaHora, antes, DateTime.Now);
        }

        [Fact]
        public async Task UnCuisQueElServicioNoEmitio_NoRecibeCatalogo()
        {
            var s = siat.Servicio<ServiceFacturacionSincronizacion>();
            // A cuis the service did not issue must get transaccion false and an empty
            // listaCodigos, not a null one.
            s.cuis = "00000000";

            var respuesta = await s.sincronizarParametricaTipoMoneda(0, 0);

            Assert.False(respuesta.transaccion);
            Assert.Empty(respuesta.listaCodigos);
        }
    }
}

using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using LibreriaConexion.Classes;
using LibreriaConexion.conexiones;
using LibreriaConexion.Services;
using Microsoft.AspNetCore.Builder;
using SiatServer;
using Xunit;

namespace LibreriaConexion.Tests
{
    /// <summary>
    /// Starts the SIAT stand-in on a free loopback port and points LinksConexion at it; the addresses
    /// are static, so every test that calls a service shares it through the "Siat" collection.
    /// </summary>
    public class SiatFixture : IDisposable
    {
        public readonly Datos datos = Datos.Cargar();
        private readonly WebApplication app;

        public SiatFixture()
        {
            var libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            app = Programa.Crear(new[] { "--urls", url });
            app.StartAsync().GetAwaiter().GetResult();
            new LinksConexion().Links(url + "/v2/FacturacionSincronizacion", null, url + "/v2/FacturacionOperaciones",
                url + "/v2/FacturacionCodigos", url + "/v2/ServicioFacturacionCompraVenta");
        }

        public SiatConfig Config()
        {
            return new SiatConfig
            {
                codigoSistema = datos.contribuyente.codigoSistema,
                nit = datos.contribuyente.nit,
                razonSocial = datos.contribuyente.razonSocial,
                modalidad = 2,
                ambiente = 2,
                tokenDelegado = datos.contribuyente.token
            };
        }

        public T Servicio<T>() where T : ServiceSiat, new()
        {
            var servicio = new T();
            servicio.SetConfig(Config());
            return servicio;
        }

        /// <summary>
        /// A configured service holding a new cuis of that branch and point of sale, and the cufd
        /// now in force there.
        /// </summary>
        public async Task<T> Servicio<T>(int sucursal, int puntoVenta) where T : ServiceSiat, new()
        {
            var codigos = Servicio<ServiceFacturacionCodigos>();
            codigos.cuis = (await codigos.ObtenerCuis(2, 2, puntoVenta, datos.contribuyente.codigoSistema, sucursal, datos.contribuyente.nit)).codigo;
            var cufd = await codigos.obtenerCufd(puntoVenta, sucursal);
            var servicio = Servicio<T>();
            servicio.cuis = codigos.cuis;
            servicio.cufd = cufd.codigo;
            servicio.codigoControl = cufd.codigoControl;
            return servicio;
        }

        public void Dispose()
        {
            app.StopAsync().GetAwaiter().GetResult();
        }
    }

    [CollectionDefinition("Siat")]
    public class SiatCollection : ICollectionFixture<SiatFixture>
    {
    }
}

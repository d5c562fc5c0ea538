// Stand-in for the SIAT web services of Impuestos Nacionales, which can't be reached from here: one
// program on loopback that serves the codes, synchronization, operations and purchase-sale invoicing
// services at their own paths, and does their work on what it receives. Its taxpayer and catalogs are
// in datos.json beside it; what it issues it keeps in memory while it runs.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace SiatServer
{
    public static class Programa
    {
        public static void Main(string[] args)
        {
            Crear(args).Run();
        }

        /// <summary>
        /// Builds the stand-in; args are the host's, such as --urls http://127.0.0.1:5080.
        /// </summary>
        public static WebApplication Crear(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var app = builder.Build();
            var siat = new Siat(Datos.Cargar());
            app.MapPost("/v2/{servicio}", (HttpContext contexto, string servicio) => siat.Atender(contexto, servicio));
            return app;
        }
    }

    public class Contribuyente
    {
        public string nit { get; set; }
        public string razonSocial { get; set; }
        public string codigoSistema { get; set; }
        public string token { get; set; }
    }

    /// <summary>
    /// datos.json: the one taxpayer served, the taxpayer numbers known to verificarNit, and each
    /// catalog under the action that synchronizes it.
    /// </summary>
    public class Datos
    {
        public Contribuyente contribuyente { get; set; }
        public List<string> nitsConocidos { get; set; }
        public Dictionary<string, List<Dictionary<string, JsonElement>>> catalogos { get; set; }

        public static Datos Cargar()
        {
            return JsonSerializer.Deserialize<Datos>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "datos.json")));
        }
    }

    /// <summary>
    /// A request that the service answers with transaccion false and this message.
    /// </summary>
    public class Rechazo : Exception
    {
        public int codigo;

        public Rechazo(int codigo, string descripcion) : base(descripcion)
        {
            this.codigo = codigo;
        }
    }

    public partial class Siat
    {
        private static readonly XNamespace soapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace siatNs = "https://siat.impuestos.gob.bo/";

        private class Operacion
        {
            public string servicio;
            public string raiz;
            public Func<XElement, object> atender;
        }

        private class Cuis
        {
            public string codigo;
            public int sucursal;
            public int puntoVenta;
            public bool vigente = true;
        }

        private class Cufd
        {
            public string codigo;
            public string codigoControl;
            public Cuis cuis;
        }

        private readonly Datos datos;
        private readonly Dictionary<string, Operacion> operaciones = new Dictionary<string, Operacion>();
        private readonly List<Cuis> cuises = new List<Cuis>();
        /// <summary>
        /// In the order issued: the newest of a point of sale is the one in force.
        /// </summary>
        private readonly List<Cufd> cufds = new List<Cufd>();

        public Siat(Datos datos)
        {
            this.datos = datos;
            Registrar("FacturacionCodigos", "cuis", "RespuestaCuis", ObtenerCuis);
            Registrar("FacturacionCodigos", "cufd", "RespuestaCufd", ObtenerCufd);
            Registrar("FacturacionCodigos", "verificarNit", "RespuestaVerificarNit", VerificarNit);
            // This stub answers with the clock of the machine it runs on, unlike SIAT, which gives
            // its own official time, so synchronizing against it only returns the local host's
            // time.
            Registrar("FacturacionSincronizacion", "sincronizarFechaHora", "RespuestaFechaHora", s => Ok(new XElement("fechaHora", DateTime.Now)));
            foreach (var catalogo in datos.catalogos)
            {
                var (raiz, lista) = catalogo.Key switch
                {
                    "sincronizarActividades" => ("RespuestaListaActividades", "listaActividades"),
                    "sincronizarListaActividadesDocumentoSector" => ("RespuestaListaActividadesDocumentoSector", "listaActividadesDocumentoSector"),
                    "sincronizarListaLeyendasFactura" => ("RespuestaListaParametricasLeyendas", "listaCodigos"),
                    "sincronizarListaProductosServicios" => ("RespuestaListaProductos", "listaCodigos"),
                    _ => ("RespuestaListaParametricas", "listaCodigos")
                };
                Registrar("FacturacionSincronizacion", catalogo.Key, raiz, s => Ok(catalogo.Value.Select(item =>
                    new XElement(lista, item.Select(campo => new XElement(campo.Key, campo.Value.ToString()))))));
            }
            RegistrarOperaciones();
            RegistrarFacturacion();
        }

        private void Registrar(string servicio, string accion, string raiz, Func<XElement, object> atender)
        {
            operaciones[accion] = new Operacion { servicio = servicio, raiz = raiz, atender = atender };
        }

        public async Task<IResult> Atender(HttpContext contexto, string servicio)
        {
            XElement operacion;
            try
            {
                operacion = (await XElement.LoadAsync(contexto.Request.Body, LoadOptions.None, contexto.RequestAborted))
                    .Element(soapNs + "Body").Elements().First();
            }
            catch (Exception)
            {
                return Falla("El mensaje no es un sobre SOAP legible");
            }
            if (contexto.Request.Headers["apikey"] != "TokenApi " + datos.contribuyente.token)
                return Falla("Token invalido");
            string accion = operacion.Name.LocalName;
            if (accion == "verificarComunicacion" && operaciones.Values.Any(o => o.servicio == servicio))
                return Responder(accion, new XElement("return", Ok(Mensaje(926, "COMUNICACION EXITOSA"))));
            if (operacion.Name.Namespace != siatNs || !operaciones.TryGetValue(accion, out Operacion op) || op.servicio != servicio)
                return Falla(string.Format("El servicio {0} no tiene la operacion {1}", servicio, operacion.Name));

            XElement solicitud = operacion.Elements().FirstOrDefault() ?? new XElement("solicitud");
            lock (this)
            {
                try
                {
                    Revisar(accion, solicitud);
                    return Responder(accion, new XElement(op.raiz, op.atender(solicitud)));
                }
                catch (Rechazo r)
                {
                    return Responder(accion, new XElement(op.raiz, new XElement("transaccion", false), Mensaje(r.codigo, r.Message),
                        op.servicio == "ServicioFacturacionCompraVenta" ? Estado(Rechazada) : null));
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentNullException)
                {
                    return Falla("Solicitud mal formada: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Checks every request against the taxpayer and what this service issued: its nit and
        /// system, its cuis for the branch (and the point of sale, where the request names the one it
        /// is made from), and its cufd, which must be the one in force there.
        /// </summary>
        private void Revisar(string accion, XElement s)
        {
            if (s.Element("nit") != null && Texto(s, "nit") != datos.contribuyente.nit)
                throw new Rechazo(980, "NIT inexistente o no habilitado");
            if (s.Element("codigoSistema") != null && Texto(s, "codigoSistema") != datos.contribuyente.codigoSistema)
                throw new Rechazo(981, "Codigo de sistema invalido");
            int sucursal = Numero(s, s.Element("codigoSUcursal") != null ? "codigoSUcursal" : "codigoSucursal");
            int? puntoVenta = s.Element("codigoPuntoVenta") == null || accion == "cierrePuntoVenta" ? null : Numero(s, "codigoPuntoVenta");
            if (s.Element("cuis") != null && !cuises.Any(c => c.vigente && c.codigo == Texto(s, "cuis") && c.sucursal == sucursal && (puntoVenta == null || c.puntoVenta == puntoVenta)))
                throw new Rechazo(982, "CUIS invalido o no vigente para la sucursal y el punto de venta");
            if (s.Element("cufd") != null && CufdVigente(sucursal, puntoVenta ?? 0)?.codigo != Texto(s, "cufd"))
                throw new Rechazo(983, "CUFD invalido o no vigente para la sucursal y el punto de venta");
        }

        private Cufd CufdVigente(int sucursal, int puntoVenta)
        {
            Cufd cufd = cufds.LastOrDefault(c => c.cuis.sucursal == sucursal && c.cuis.puntoVenta == puntoVenta);
            return cufd != null && cufd.cuis.vigente ? cufd : null;
        }

        private Cufd CufdEmitido(string codigo, int sucursal, int puntoVenta)
        {
            return cufds.FirstOrDefault(c => c.codigo == codigo && c.cuis.sucursal == sucursal && c.cuis.puntoVenta == puntoVenta);
        }

        private object ObtenerCuis(XElement s)
        {
            var cuis = new Cuis { codigo = Codigo(4), sucursal = Numero(s, "codigoSucursal"), puntoVenta = Numero(s, "codigoPuntoVenta") };
            cuises.Add(cuis);
            return Ok(new XElement("codigo", cuis.codigo), new XElement("fechaVigencia", DateTime.Now.AddYears(1)));
        }

        private object ObtenerCufd(XElement s)
        {
            Cuis cuis = cuises.First(c => c.vigente && c.codigo == Texto(s, "cuis"));
            var cufd = new Cufd { codigo = Codigo(20), codigoControl = Codigo(8), cuis = cuis };
            cufds.Add(cufd);
            // In this stub, direccion is one fixed text for every branch, unlike SIAT, which
            // returns the address registered for the branch the CUFD is issued to.
            return Ok(new XElement("codigo", cufd.codigo), new XElement("codigoControl", cufd.codigoControl),
                new XElement("direccion", "AV. CAMACHO 1485, LA PAZ"), new XElement("fechaVigencia", DateTime.Now.AddDays(1)));
        }

        private object VerificarNit(XElement s)
        {
            if (!datos.nitsConocidos.Contains(Texto(s, "nitVerificacion")))
                throw new Rechazo(994, "NIT INEXISTENTE");
            return Ok(Mensaje(986, "NIT ACTIVO"));
        }

        private static object[] Ok(params object[] contenido)
        {
            return new object[] { new XElement("transaccion", true), contenido };
        }

        private static XElement Mensaje(int codigo, string descripcion)
        {
            return new XElement("mensajesList", new XElement("codigo", codigo), new XElement("descripcion", descripcion));
        }

        private static string Texto(XElement s, string nombre)
        {
            return (string)s.Element(nombre);
        }

        private static int Numero(XElement s, string nombre)
        {
            return int.Parse(Texto(s, nombre));
        }

        private static string Codigo(int bytes)
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes));
        }

        private static IResult Responder(string accion, XElement respuesta)
        {
            return Sobre(200, new XElement(siatNs + (accion + "Response"), new XAttribute(XNamespace.Xmlns + "ns2", siatNs), respuesta));
        }

        private static IResult Falla(string faultstring)
        {
            return Sobre(500, new XElement(soapNs + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", faultstring)));
        }

        private static IResult Sobre(int estado, XElement contenido)
        {
            var sobre = new XElement(soapNs + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soapNs), new XElement(soapNs + "Body", contenido));
            return Results.Text(sobre.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8", null, estado);
        }
    }
}

// Stand-in for the SIAT web services (see Program.cs): the operations service, with the significant
// events, the points of sale and the closure of a system's operations.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace SiatServer
{
    public partial class Siat
    {
        private class Evento
        {
            public long codigo;
            public int motivo;
            public int sucursal;
            public int puntoVenta;
            public string descripcion;
            public DateTime inicio;
            public DateTime fin;
        }

        private class PuntoVenta
        {
            public int sucursal;
            public int numero;
            public int tipo;
            public string nombre;
            public bool abierto = true;
        }

        private readonly List<Evento> eventos = new List<Evento>();
        private readonly List<PuntoVenta> puntosVenta = new List<PuntoVenta>();

        private void RegistrarOperaciones()
        {
            Registrar("FacturacionOperaciones", "registroEventoSignificativo", "RespuestaListaEventos", RegistroEvento);
            Registrar("FacturacionOperaciones", "consultaEventoSignificativo", "RespuestaListaEventos", ConsultaEventos);
            Registrar("FacturacionOperaciones", "registroPuntoVenta", "RespuestaRegistroPuntoVenta", RegistroPuntoVenta);
            Registrar("FacturacionOperaciones", "consultaPuntoVenta", "RespuestaConsultaPuntoVenta", ConsultaPuntoVenta);
            Registrar("FacturacionOperaciones", "cierrePuntoVenta", "RespuestaCierrePuntoVenta", CierrePuntoVenta);
            Registrar("FacturacionOperaciones", "cierreOperacionesSistema", "RespuestaCierreOperaciones", s =>
            {
                cuises.First(c => c.vigente && c.codigo == Texto(s, "cuis")).vigente = false;
                return Ok();
            });
        }

        private object RegistroEvento(XElement s)
        {
            var evento = new Evento
            {
                codigo = 1000 + eventos.Count + 1,
                motivo = Numero(s, "codigoMotivoEvento"),
                sucursal = Numero(s, "codigoSucursal"),
                puntoVenta = Numero(s, "codigoPuntoVenta"),
                descripcion = Texto(s, "descripcion"),
                inicio = Fecha(s, "fechaHoraInicioEvento"),
                fin = Fecha(s, "fechaHoraFinEvento")
            };
            if (!EnCatalogo("sincronizarParametricaEventosSignificativos", evento.motivo))
                throw new Rechazo(2001, "Motivo de evento significativo inexistente");
            if (CufdEmitido(Texto(s, "cufdEvento"), evento.sucursal, evento.puntoVenta) == null)
                throw new Rechazo(2002, "El CUFD del evento no fue emitido para el punto de venta");
            if (evento.inicio >= evento.fin)
                throw new Rechazo(2003, "El inicio del evento debe ser anterior a su fin");
            eventos.Add(evento);
            return Ok(new XElement("codigoRecepcionEventoSignificato", evento.codigo));
        }

        private object ConsultaEventos(XElement s)
        {
            DateTime dia = Fecha(s, "fechaEvento").Date;
            return Ok(eventos
                .Where(e => e.sucursal == Numero(s, "codigoSucursal") && e.puntoVenta == Numero(s, "codigoPuntoVenta") && e.inicio.Date == dia)
                .Select(e => new XElement("listaCodigos",
                    new XElement("codigoEvento", e.motivo),
                    new XElement("codigoRecepcionEventoSignificativo", e.codigo),
                    new XElement("descripcion", e.descripcion),
                    new XElement("fechaFin", e.fin.ToString("yyyy-MM-ddTHH:mm:ss.fff")),
                    new XElement("fechaInicio", e.inicio.ToString("yyyy-MM-ddTHH:mm:ss.fff")))));
        }

        private object RegistroPuntoVenta(XElement s)
        {
            int sucursal = Numero(s, "codigoSucursal");
            var puntoVenta = new PuntoVenta
            {
                sucursal = sucursal,
                numero = puntosVenta.Where(p => p.sucursal == sucursal).Select(p => p.numero).DefaultIfEmpty(0).Max() + 1,
                tipo = Numero(s, "codigoTipoPuntoVenta"),
                nombre = Texto(s, "nombrePuntoVenta")
            };
            if (!EnCatalogo("sincronizarParametricaTipoPuntoVenta", puntoVenta.tipo))
                throw new Rechazo(2004, "Tipo de punto de venta inexistente");
            puntosVenta.Add(puntoVenta);
            return Ok(new XElement("codigoPuntoVenta", puntoVenta.numero));
        }

        private object ConsultaPuntoVenta(XElement s)
        {
            return Ok(puntosVenta.Where(p => p.abierto && p.sucursal == Numero(s, "codigoSucursal")).Select(p => new XElement("listaPuntosVentas",
                new XElement("codigoPuntoVenta", p.numero),
                new XElement("nombrePuntoVenta", p.nombre),
                new XElement("tipoPuntoVenta", datos.catalogos["sincronizarParametricaTipoPuntoVenta"]
                    .First(t => t["codigoClasificador"].GetInt32() == p.tipo)["descripcion"].ToString()))));
        }

        private object CierrePuntoVenta(XElement s)
        {
            PuntoVenta puntoVenta = puntosVenta.FirstOrDefault(p => p.abierto && p.sucursal == Numero(s, "codigoSucursal") && p.numero == Numero(s, "codigoPuntoVenta"))
                ?? throw new Rechazo(2005, "El punto de venta no esta abierto en la sucursal");
            puntoVenta.abierto = false;
            return Ok();
        }

        private bool EnCatalogo(string accion, int codigo)
        {
            return datos.catalogos[accion].Any(item => item["codigoClasificador"].GetInt32() == codigo);
        }

        private static DateTime Fecha(XElement s, string nombre)
        {
            return DateTime.Parse(Texto(s, nombre), CultureInfo.InvariantCulture);
        }
    }
}

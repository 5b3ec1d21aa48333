/*
 * Lays out the body of each printed ticket: orders, comandas, sale documents and their duplicates,
 * and the sections of the shift report. It either fetches rows through the component singletons or
 * takes lists already fetched, and writes them line by line onto a Ticket. Each method only
 * appends, so the header from Crear_Encabezado goes first and the Cargar_ sections follow in the
 * order they are called. Amounts go through Monto and use the configured decimals, except in the
 * duplicate, which uses two. Every lookup shares one ResultBE field and no error is checked here,
 * so a failed query simply prints no lines.
 */
using Business.Components;
using Business.Entities;
using Business.Entities.DTOs;
using Business.Entities.Search.CierreTurno;
using Business.Entities.Views;
using PrinterApp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace General.Processes
{
    /// <summary>Writes the header and the rows of each ticket section onto a Ticket.</summary>
    public class Imprimir
    {
        /// <summary>
        /// One shared instance, so its oResultBE field is also shared by every caller and each
        /// lookup overwrites it.
        /// </summary>
        private static readonly Lazy<Imprimir> lazy = new Lazy<Imprimir>(() => new Imprimir());
        public static Imprimir Instance { get { return lazy.Value; } }
        private ResultBE oResultBE = new ResultBE();
        private Imprimir() { }

        /// <summary>The company's name, RUC and address, then the branch when one is given.</summary>
        public void Crear_Encabezado(Empresa_View oCompany, Ticket oTicket, Sede_View oSede, ConfigVentasDto oConfigVentas)
        {
            oTicket.TextoCentro(oCompany.Emp_RazonSocial, true, false);
            oTicket.TextoCentro("R.U.C. " + oCompany.Emp_Ruc, false, false);
            oTicket.TextoCentro(oCompany.Emp_Direccion, false, false);
            // Without a branch, only the three company lines are printed.
            if (oSede != null)
            {
                oTicket.TextoCentro(oSede.Sed_Descripcion, false, false);
                oTicket.TextoCentro(oSede.Sed_Direccion, false, false);
            }
        }

        /// <summary>The order's lines with their prices, then the total.</summary>
        public void Cargar_Pedido(int Id_Pedido, Ticket oTicket, ConfigAlmacenDto oConfigAlmacen)
        {
            var lDetalle = OrdenPedidoBE.Instance.SearchDetalle(Id_Pedido, ref oResultBE);
            Cargar_Articulos(lDetalle, oTicket, oConfigAlmacen);
            // The total is summed from the lines, not read from a stored value: 2 × 12.50 + 1 ×
            // 5.00 gives 30.00 with two decimals. With no lines, or after a failed lookup, only
            // the rule and a total of 0 are printed.
            oTicket.TextoExtremos("TOTAL", Monto(lDetalle.Sum(d => d.Cantidad * d.Precio), oConfigAlmacen));
        }

        /// <summary>The comanda's lines of one product, for that product's printer.</summary>
        public void Cargar_Comanda(int Id_Comanda, int Id_Producto, Ticket oTicket, ConfigVentasDto oConfigVentas, ConfigAlmacenDto oConfigAlmacen)
        {
            // Fetches only that product's lines of the comanda, then prints them through the list
            // overload.
            Cargar_Comanda(OrdenPedidoBE.Instance.SearchDetalleComanda(Id_Comanda, Id_Producto, ref oResultBE), oTicket, oConfigVentas, oConfigAlmacen);
        }

        /// <summary>Quantity and product of each line, with its note below.</summary>
        public void Cargar_Comanda(List<Detalle_OrdenPedido_View> lDetalle, Ticket oTicket, ConfigVentasDto oConfigVentas, ConfigAlmacenDto oConfigAlmacen)
        {
            foreach (var d in lDetalle)
            {
                // The quantity is padded to six characters with trailing zeros dropped, so 2.00
                // prints as "2     LOMO" and 1.50 as "1.5   LOMO". No prices appear on a comanda.
                oTicket.TextoIzquierda(string.Format("{0,-6}{1}", d.Cantidad.ToString("0.##"), d.Pro_Descripcion));
                if (!string.IsNullOrEmpty(d.Observacion))
                {
                    // The six spaces line the note up under the product name.
                    oTicket.TextoIzquierda("      * " + d.Observacion);
                }
            }
        }

        /// <summary>The sale's lines, then its taxable amount, IGV and total.</summary>
        public void Cargar_Documento(Ventas_View oDocumento, Ticket oTicket, ConfigVentasDto oConfigVentas, ConfigAlmacenDto oConfigAlmacen)
        {
            Cargar_Articulos(FacturacionBE.Instance.SearchDetalle(oDocumento.ID, ref oResultBE), oTicket, oConfigAlmacen);
            // A null amount counts as 0. Taxable is total minus IGV, as in the shift summary, so
            // 118.00 with 18.00 IGV shows 100.00.
            decimal dIgv = oDocumento.Vent_Igv ?? 0, dTotal = oDocumento.Vent_Total ?? 0;
            oTicket.TextoExtremos("OP. GRAVADA", Monto(dTotal - dIgv, oConfigAlmacen));
            oTicket.TextoExtremos("I.G.V.", Monto(dIgv, oConfigAlmacen));
            oTicket.TextoExtremos("TOTAL", Monto(dTotal, oConfigAlmacen));
        }

        /// <summary>The duplicate's lines, each with its amount, and the total.</summary>
        public void Cargar_Documento_Duplicado(Ventas_View oDocumento, Ticket oTicket)
        {
            // The duplicate reads the lines again and prints each line amount with two decimals,
            // whatever the configured decimals are.
            foreach (var d in FacturacionBE.Instance.SearchDetalle(oDocumento.ID, ref oResultBE))
            {
                oTicket.TextoExtremos(d.Cantidad.ToString("0.##") + " " + d.Pro_Descripcion, (d.Cantidad * d.Precio).ToString("N2"));
            }
            oTicket.lineasGuio();
            oTicket.TextoExtremos("TOTAL", (oDocumento.Vent_Total ?? 0).ToString("N2"));
        }

        public void Cargar_Movimientos_Stock(List<Movimiento_Stock> lMovimientos, Ticket oTicket)
        {
            foreach (var m in lMovimientos)
            {
                // A name longer than 23 characters is cut to its first 23 characters to fit the
                // stock layout.
                string sProducto = m.Pro_Descripcion.Length > 23 ? m.Pro_Descripcion.Substring(0, 23) : m.Pro_Descripcion;
                oTicket.TextoIzquierda(string.Format(Ticket.FormatoStock, sProducto, m.Cantidad.ToString("0.##"), m.Stock.ToString("0.##")));
            }
        }

        public void Cargar_Mov_Caja(List<MovimientosCaja_View> lMovimientos, Ticket oTicket, ConfigAlmacenDto oConfigAlmacen)
        {
            foreach (var m in lMovimientos)
            {
                oTicket.TextoExtremos(m.Descripcion, Monto(m.Monto, oConfigAlmacen));
            }
        }

        /// <summary>Each denomination counted, then the counted total.</summary>
        public void Cargar_Arqueo(List<Arqueo_Caja> lArqueo, Ticket oTicket, ConfigAlmacenDto oConfigAlmacen)
        {
            foreach (var a in lArqueo)
            {
                // The first part holds the count and the face value, the second their product:
                // three 20.00 bills print as "3 x 20.00" and 60.00.
                oTicket.TextoExtremos(a.Cantidad + " x " + Monto(a.Denominacion, oConfigAlmacen), Monto(a.Cantidad * a.Denominacion, oConfigAlmacen));
            }
            oTicket.lineasGuio();
            // The total sums count × denomination over every row; an empty count still prints the
            // rule and a total of 0.
            oTicket.TextoExtremos("TOTAL ARQUEO", Monto(lArqueo.Sum(a => a.Cantidad * a.Denominacion), oConfigAlmacen));
        }

        public void Cargar_Pedidos_Eliminados(List<Articulos_Eliminados> lArticulos, Ticket oTicket, ConfigAlmacenDto oConfigAlmacen)
        {
            foreach (var a in lArticulos)
            {
                // The amount is the logged price times the quantity, and the user who removed the
                // item goes on the next line.
                oTicket.TextoExtremos(a.Cantidad.ToString("0.##") + " " + a.Pro_Descripcion, Monto(a.Cantidad * a.Precio, oConfigAlmacen));
                oTicket.TextoIzquierda("      Usuario: " + a.Usuario);
            }
        }

        /// <summary>Each product with its former and new price.</summary>
        public void Cargar_Cambio_Precio(List<Articulos_Eliminados> lArticulos, Ticket oTicket, ConfigAlmacenDto oConfigAlmacen)
        {
            foreach (var a in lArticulos)
            {
                oTicket.TextoIzquierda(a.Pro_Descripcion);
                // The former price, an arrow and the new price, with the user passed as the second
                // argument.
                oTicket.TextoExtremos("      " + Monto(a.PrecioAnterior, oConfigAlmacen) + " -> " + Monto(a.Precio, oConfigAlmacen), a.Usuario);
            }
        }

        /// <summary>Quantity, product, unit price and amount of each line, then a rule.</summary>
        private static void Cargar_Articulos(List<Detalle_OrdenPedido_View> lDetalle, Ticket oTicket, ConfigAlmacenDto oConfigAlmacen)
        {
            foreach (var d in lDetalle)
            {
                // Both the unit price and the line amount go through Monto, and the amount is
                // quantity × price: 3 × 4.50 gives 13.50.
                oTicket.AgregaArticulo(d.Cantidad.ToString("0.##"), d.Pro_Descripcion, Monto(d.Precio, oConfigAlmacen), Monto(d.Cantidad * d.Precio, oConfigAlmacen));
            }
            // A rule closes the lines so that the caller's totals follow below it.
            oTicket.lineasGuio();
        }

        /// <summary>An amount with the configured price decimals.</summary>
        private static string Monto(decimal dMonto, ConfigAlmacenDto oConfigAlmacen)
        {
            // The standard "N" format with the configured number of decimals and the current
            // culture's separators: with 2, 1234.5 gives 1,234.50 in an English culture, and with
            // 0 the amount is rounded to a whole number.
            return dMonto.ToString("N" + oConfigAlmacen.Config_Dec_Precio);
        }
    }
}

/*
 * Builds text tickets for POS printers and sends them to print: a pre-bill for an order, kitchen
 * comandas, a sales document with an optional duplicate, and a partial shift-close (X) report,
 * plus a helper that renders PDF417 barcodes. Each print method follows the same path. It loads
 * its data through the business-layer singletons, passing the shared oResultBE field by ref, and
 * checks that a printer is set or online. It then creates a Ticket, writes header and body lines,
 * with General.Processes.Imprimir filling most item sections, and ends with CortaTicket followed
 * by ImprimirTicket. Lines come out in the order the Ticket calls are made, so moving a call moves
 * its line on paper.
 */
using Accessories;
using Accessories.enumerator;
using Accessories.Utils;
using Business.Components;
using Business.Entities;
using Business.Entities.DTOs;
using Business.Entities.Search;
using Business.Entities.Search.CierreTurno;
using Business.Entities.Views;
using General.Processes;
using iTextSharp.text.pdf;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PrinterApp.Tickets
{
    /// <summary>
    /// Singleton: the only instance is created lazily on the first read of Instance.
    /// </summary>
    public class Imprimir
    {
        /// <summary>
        /// Lazy&lt;T&gt; with the default constructor is thread-safe, so the private constructor
        /// runs only once even if Instance is first read from several threads.
        /// </summary>
        private static readonly Lazy<Imprimir> lazy = new Lazy<Imprimir>(() => new Imprimir());
        public PictureBox logo_ticket;
        public static PictureBox timbre_ted;
        public static Bitmap selloTED;
        public static Imprimir Instance { get { return lazy.Value; } }
        /// <summary>
        /// One result object is shared by every query in every method, passed by ref. Because the
        /// class is a singleton, overlapping print calls write to the same object.
        /// </summary>
        private ResultBE oResultBE = new ResultBE();
        /// <summary>
        /// A private constructor means code outside the class can only reach it through Instance.
        /// </summary>
        private Imprimir() { }

        /// <summary>
        /// Prints a pre-bill for the order with id Id_Pedido on the printer named in oParameter. It
        /// returns without printing if the order is not found, has no waiter, or no printer name is
        /// configured.
        /// </summary>
        public void Imprimir_PreCuenta(Empresa_View oCompany, int Id_Pedido, ParameterAmbrosiaDto oParameter, ConfigVentasDto oConfigVentas, ConfigAlmacenDto oConfigAlmacen)
        {
            OrdenPedidoBE oOrdenPedidoBE = OrdenPedidoBE.Instance;
            var Pedido = oOrdenPedidoBE.SearchById(Id_Pedido, ref oResultBE).FirstOrDefault();
            if (Pedido == null) return;
            // A null Id_Empleado becomes 0, so an order with no waiter is treated the same as one
            // with id 0 and is not printed.
            int HayMozoAsignado = Pedido.Id_Empleado ?? 0;
            if (HayMozoAsignado <= 0 || oParameter.NameImpresora.Equals(""))
            {
                return;
            }
            Ticket oTicket = new Ticket(oParameter.Id_TipoImpresora, oParameter.NameImpresora);
            // Only the bitmap-capable 80 mm type gets a logo. The file is looked up in the
            // process's current directory, so the logo depends on where the app was started.
            if (oParameter.Id_TipoImpresora == (int)Enum_TipoImpresora.POS_80mm_Bitmap)
            {
                oTicket.ImagePath = Environment.CurrentDirectory + @"\LOGO_TICKET.bmp";
            }

            // A null sede is passed, so the header carries company data only, unlike the sales
            // ticket, which passes the document's sede.
            General.Processes.Imprimir.Instance.Crear_Encabezado(oCompany, oTicket, null, oConfigVentas);
            oTicket.lineasGuio();
            oTicket.TextoCentro("PRE-CUENTA", false, false);
            oTicket.NewLine();
            oTicket.TextoIzquierda("Pedido    : " + Pedido.Orpe_NroCorrelativo);
            oTicket.TextoIzquierda("Fecha     : " + DateTime.Now.ToString("dd/MM/yyyy HH:mm"));
            oTicket.TextoIzquierda("Caja      : " + GlobalVariables.UserName);
            oTicket.TextoIzquierda("Mesero    : " + Pedido.ApellidosNombres);
            oTicket.TextoIzquierda("Cliente   : " + Pedido.Ane_NroDocumento);
            // Descuento and T/Cambio are printed as labels with no value after them.
            oTicket.TextoIzquierda("Descuento : ");
            oTicket.TextoIzquierda("T/Cambio  : ");
            oTicket.TextoIzquierda("Piso      : " + Pedido.sNroPiso);
            oTicket.TextoIzquierda("Mesa(s)   : " + Pedido.sNroMesas);
            oTicket.lineasGuio();
            oTicket.EncabezadoVenta();
            oTicket.lineasGuio();

            // Fills the item lines for this order, using the same column layout that
            // EncabezadoVenta just printed.
            General.Processes.Imprimir.Instance.Cargar_Pedido(Pedido.ID, oTicket, oConfigAlmacen);

            oTicket.lineasGuio();
            // These customer lines are printed with dashes and are not filled from order data.
            oTicket.TextoIzquierda("Razón social   : -----------------------");
            oTicket.TextoIzquierda("               : -----------------------");
            oTicket.TextoIzquierda("R.U.C          : -----------------------");
            oTicket.lineasGuio();

            oTicket.NewLine();
            // Each footer line is printed only when configured. IsNullOrEmpty here also accepts a
            // null footer.
            if (!string.IsNullOrEmpty(oConfigVentas.Config_Pie_1))
            {
                oTicket.TextoCentro(oConfigVentas.Config_Pie_1, false, false);
            }
            if (!string.IsNullOrEmpty(oConfigVentas.Config_Pie_2))
            {
                oTicket.TextoCentro(oConfigVentas.Config_Pie_2, false, false);
            }
            oTicket.NewLine();
            oTicket.TextoCentro("ESTE DOCUMENTO NO ES UN COMPROBANTE DE PAGO, ES UN PRELIINAR DE SU CUENTA", false, false);
            oTicket.NewLine();
            oTicket.NewLine();
            oTicket.NewLine();
            oTicket.CortaTicket();
            // The pre-bill and comandas print with argument 0, while the sales document uses 1.
            oTicket.ImprimirTicket(0);

        }

        /// <summary>
        /// Convenience overload for one comanda. It calls the list overload with bEliminado false
        /// and lDetalle null, so the item lines are loaded per printer from the database.
        /// </summary>
        public void Imprimir_Comanda(Comandas_View oComanda, ParameterAmbrosiaDto oParameter, ConfigVentasDto oConfigVentas, ConfigAlmacenDto oConfigAlmacen)
        {
            List<Comandas_View> lComanda = new List<Comandas_View>() { oComanda };
            Imprimir_Comanda(lComanda, oParameter, oConfigVentas, oConfigAlmacen, false, null);
        }

        /// <summary>
        /// Prints each comanda once on every non-Android printer entry it lists. Precondition:
        /// lComanda must have at least one element whose Id_OrdenPedido has a value, because the
        /// first element is read and .Value is taken without a check.
        /// </summary>
        public void Imprimir_Comanda(List<Comandas_View> lComanda, ParameterAmbrosiaDto oParameter, ConfigVentasDto oConfigVentas, ConfigAlmacenDto oConfigAlmacen, bool bEliminado = false, List<Detalle_OrdenPedido_View> lDetalle = null)
        {
            Ticket oTicket = null;
            OrdenPedidoBE oOrdenPedidoBE = OrdenPedidoBE.Instance;
            int? Id = lComanda.FirstOrDefault().Id_OrdenPedido;
            var Pedido = oOrdenPedidoBE.SearchById(Id.Value, ref oResultBE).FirstOrDefault();

            foreach (var oC in lComanda)
            {
                // The FindAll filter keeps only entries with Imp_IsAndroid == 0.
                foreach (var oImp in oC.Impresion.FindAll(p => p.Imp_IsAndroid == 0))
                {
                    // Reset for each printer entry, so an entry whose printer is offline never
                    // reuses the ticket built for the previous entry.
                    oTicket = null;
                    // Printer choice: an entry with a route prints there if that printer is
                    // online. An entry with an empty route falls back to the default printer in
                    // oParameter, if one is named and online. When no printer qualifies, the entry
                    // is skipped silently.
                    if (!oImp.Imp_Ruta.Equals(""))
                    {
                        if (oImp.Imp_IsAndroid == 0)
                        {
                            if (Impresora.Instance.PrinterOnline(oImp.Imp_Ruta))
                                oTicket = new Ticket(oImp.Id_TipoImpresora, oImp.Imp_Ruta);
                        }
                    }
                    else
                        if (!oParameter.NameImpresora.Equals(""))
                        if (Impresora.Instance.PrinterOnline(oParameter.NameImpresora))
                        {
                            oTicket = new Ticket(oParameter.Id_TipoImpresora, oParameter.NameImpresora);
                        }
                    if (oTicket != null)
                    {
                        oTicket.lineasGuio();
                        oTicket.TextoCentro("C O M A N D A", true, true);
                        // When bEliminado is true, a cancellation banner is printed under the
                        // title.
                        if (bEliminado)
                        {
                            oTicket.TextoCentro("**** A N U L A C I O N *****", true, true);
                        }
                        oTicket.TextoExtremos(oC.Com_Fecha.ToString() + " " + oC.Com_Hora, "Nro: " + oC.Com_Correlativo);
                        oTicket.lineasGuio();
                        oTicket.EncabezadoComanda_II();
                        oTicket.lineasGuio();
                        // Without an explicit detail list, the lines are loaded by comanda id and
                        // the entry's Id_Producto, so each printer gets its own products. A given
                        // lDetalle is printed in full on every printer of every comanda.
                        if (lDetalle == null)
                        {
                            General.Processes.Imprimir.Instance.Cargar_Comanda(oC.ID, oImp.Id_Producto, oTicket, oConfigVentas, oConfigAlmacen);
                        }
                        else
                        {
                            General.Processes.Imprimir.Instance.Cargar_Comanda(lDetalle, oTicket, oConfigVentas, oConfigAlmacen);
                        }
                        oTicket.lineasGuio();
                        oTicket.NewLine();
                        oTicket.TextoCentro("Trabajador : " + oC.Mozo, false, false);
                        oTicket.TextoCentro("Usuario : " + GlobalVariables.UserName, false, false);
                        oTicket.NewLine();
                        oTicket.NewLine();
                        oTicket.NewLine();
                        oTicket.CortaTicket();
                        oTicket.ImprimirTicket(0);
                    }
                }
            }
        }

        /// <summary>
        /// Prints the sales document Id_Venta on the printer set for its series on the sale's
        /// terminal. If the configuration asks for it, a shorter duplicate follows. It returns
        /// without printing if the sale or its series is not found, or if that printer is offline.
        /// </summary>
        public void Imprimir_Venta(int Id_Venta, Empresa_View oCompany, ConfigVentasDto oConfigVentas, ConfigAlmacenDto oConfigAlmacen)
        {
            FacturacionBE oVentasBE = FacturacionBE.Instance;
            var oDocumento = oVentasBE.Search(Id_Venta, ref oResultBE).FirstOrDefault();
            if (oDocumento == null) return;

            SerieDocumentosBE oSerieBE = SerieDocumentosBE.Instance;
            // The series is matched by the sale's terminal and document type. Its
            // Ser_RutaImpresora is the printer used for both the original and the duplicate.
            Serie_Documentos_View oSerie = oSerieBE.SearchByTerminal(oDocumento.Id_Terminal.GetValueOrDefault(), ref oResultBE)
                                .Where(p => p.Id_Documento == oDocumento.Id_TipoDocumento).FirstOrDefault();

            TerminalesBE oTerminal_BE = TerminalesBE.Instance;
            // The terminal supplies the printer type used for the Ticket, the logo decision and
            // the QR code.
            Terminales_View oTerminal = oTerminal_BE.SearchById(new Terminales_View() { ID = oDocumento.Id_Terminal.GetValueOrDefault() }, ref oResultBE);

            // These checks run after the terminal lookup, so the terminal is queried even when
            // nothing gets printed.
            if (oSerie == null) return;
            if (!Impresora.Instance.PrinterOnline(oSerie.Ser_RutaImpresora)) return;

            EmpleadoBE oEmpleadoBE = EmpleadoBE.Instance;
            // Cashier and seller are looked up within the given company. When a lookup finds
            // nothing, or the sale has no id for it, that line is simply left off the ticket.
            Empleado_View oCajero = oEmpleadoBE.SearchById(new Empleado_View()
            {
                ID = oDocumento.Id_Empleado.GetValueOrDefault(),
                Id_Empresa = oCompany.ID
            }, ref oResultBE).FirstOrDefault();

            Empleado_View oVendedor = oEmpleadoBE.SearchById(new Empleado_View()
            {
                ID = oDocumento.Id_Vendedor.GetValueOrDefault(),
                Id_Empresa = oCompany.ID
            }, ref oResultBE).FirstOrDefault();

            // The printer type comes from the terminal, while the printer path comes from the
            // document series.
            Ticket oTicket = new Ticket(oTerminal.Id_TipoImpresora, oSerie.Ser_RutaImpresora);
            if (oTerminal.Id_TipoImpresora == (int)Enum_TipoImpresora.POS_80mm_Bitmap)
            {
                oTicket.ImagePath = Environment.CurrentDirectory + @"\LOGO_TICKET.bmp";
            }
            // The sede printed in the header is taken from the sale document's own description and
            // address fields.
            General.Processes.Imprimir.Instance.Crear_Encabezado(oCompany, oTicket, new Sede_View()
            {
                Sed_Descripcion = oDocumento.Sed_Descripcion,
                Sed_Direccion = oDocumento.Sed_Direccion
            }, oConfigVentas);

            oTicket.NewLine();
            oTicket.TextoCentro(oDocumento.Doc_Nombre, false, false);
            oTicket.TextoCentro(oDocumento.Vent_Serie + "-" + oDocumento.Vent_Correlativo, false, false);
            oTicket.TextoIzquierda("F. Emision: " + oDocumento.Vent_Fecha + " Hora: " + oDocumento.Vent_Hora);

            // The customer block is printed when either the customer number or the customer name
            // is present; otherwise only a divider is printed.
            if (!string.IsNullOrEmpty(oDocumento.Vent_RucCliente) || !string.IsNullOrEmpty(oDocumento.Vent_Descripcion))
            {
                oTicket.lineasGuio();
                // A trimmed number of exactly 8 characters is labelled D.N.I. and any other length
                // R.U.C. For example, "12345678" gives D.N.I., while "20123456789" (11 characters)
                // or an empty number gives R.U.C.
                string Tipo = (oDocumento.Vent_RucCliente ?? "").Trim().Length == 8 ? "D.N.I." : "R.U.C.";
                oTicket.TextoIzquierda(Tipo + " : " + oDocumento.Vent_RucCliente);
                oTicket.TextoIzquierda(string.Format("Razón social   : {0}", oDocumento.Vent_Descripcion));
                oTicket.TextoIzquierda(string.Format("Direccion      : {0}", oDocumento.Vent_Direccion));
                oTicket.lineasGuio();
            }
            else
            {
                oTicket.lineasGuio();
            }
            oTicket.EncabezadoVenta();
            oTicket.lineasGuio();

            // Writes the item lines and totals of the sale under the EncabezadoVenta columns.
            General.Processes.Imprimir.Instance.Cargar_Documento(oDocumento, oTicket, oConfigVentas, oConfigAlmacen);


            if (oCajero != null)
            {
                oTicket.TextoCentro(string.Format("Cajero : {0}", oCajero.ApellidosNombres), false, false);
            }
            if (oVendedor != null)
            {
                oTicket.TextoCentro(string.Format("Vendedor : {0}", oVendedor.ApellidosNombres), false, false);
            }
            oTicket.lineasGuio();
            oTicket.NewLine();


            // The printed-representation text, website and QR code appear only when the sale has a
            // signature summary. Without one, none of them are printed.
            if (!string.IsNullOrEmpty(oDocumento.Vent_ResumenFirma))
            {
                oTicket.TextoCentro(oDocumento.Vent_ResumenFirma, false, false);
                oTicket.NewLine();
                oTicket.TextoCentro("Representacion Impresa de la", false, false);
                oTicket.TextoCentro(oDocumento.Doc_Nombre, false, false);
                if (!oCompany.Emp_WebSite.Equals(""))
                {
                    oTicket.TextoCentro("Para consultar el documento Ingrese a:", false, false);
                    oTicket.TextoCentro(oCompany.Emp_WebSite, false, false);
                }

                // The QR text is set only for bitmap printers. Other printer types get the text
                // lines but no code.
                if (oTerminal.Id_TipoImpresora == (int)Enum_TipoImpresora.POS_80mm_Bitmap)
                {

                    // The QR payload is pipe-separated: company RUC, the literal 6, series,
                    // correlative, IGV, total, document date, document type, customer number, and
                    // a trailing pipe. A null total leaves its field empty. N2 follows the current
                    // culture, so 1234.5 prints as 1,234.50 in en-US.
                    oTicket.PrintQR = oCompany.Emp_Ruc + "|" + "6" + "|" + oDocumento.Vent_Serie + "|" + oDocumento.Vent_Correlativo + "|" + oDocumento.Vent_Igv + "|" + 
                        oDocumento.Vent_Total?.ToString("N2") + "|" + oDocumento.Vent_FechaDoc + "|" + oDocumento.Vent_TipoDoc + "|" + oDocumento.Vent_RucCliente + "|";
                }

            }

            oTicket.NewLine();
            // These footer checks use Equals("") rather than IsNullOrEmpty.
            if (!oConfigVentas.Config_Pie_1.Equals(""))
            {
                oTicket.TextoCentro(oConfigVentas.Config_Pie_1, false, false);
            }
            if (!oConfigVentas.Config_Pie_2.Equals(""))
            {
                oTicket.TextoCentro(oConfigVentas.Config_Pie_2, false, false);
            }
            oTicket.NewLine();
            oTicket.NewLine();
            oTicket.NewLine();
            oTicket.CortaTicket();
            // The original prints with argument 1, and the duplicate below with 0.
            oTicket.ImprimirTicket(1);

            // A duplicate is printed only when Config_PrintDuplicate equals the TICKET sale type
            // and the document is not itself a TICKET document.
            if (oConfigVentas.Config_PrintDuplicate == (short)enumTiposVenta.TICKET)
            {
                if (oDocumento.Id_TipoDocumento != (int)Enum_Documentos_SUNAT.TICKET)
                {
                    // A fresh Ticket goes to the same printer. It has no company header or logo,
                    // just the banner, document identity and the Cargar_Documento_Duplicado body.
                    oTicket = new Ticket(oTerminal.Id_TipoImpresora, oSerie.Ser_RutaImpresora);
                    oTicket.TextoCentro("*** D U P L I C A D O ***", false, false);
                    oTicket.NewLine();
                    oTicket.TextoCentro(oDocumento.Doc_Nombre, false, true);
                    oTicket.TextoCentro(oDocumento.Vent_Serie + "-" + oDocumento.Vent_Correlativo, false, true);
                    oTicket.TextoIzquierda("F. Emision: " + oDocumento.Vent_Fecha + " Hora: " + oDocumento.Vent_Hora);
                    oTicket.lineasGuio();

                    General.Processes.Imprimir.Instance.Cargar_Documento_Duplicado(oDocumento, oTicket);

                    oTicket.NewLine();

                    if (oCajero != null)
                    {
                        oTicket.TextoCentro(string.Format("Cajero : {0}", oCajero.ApellidosNombres), false, false);
                    }
                    if (oVendedor != null)
                    {
                        oTicket.TextoCentro(string.Format("Vendedor : {0}", oVendedor.ApellidosNombres), false, false);
                    }
                    oTicket.NewLine();
                    oTicket.NewLine();
                    oTicket.NewLine();
                    oTicket.CortaTicket();
                    oTicket.ImprimirTicket(0);
                }
            }

        }

        /// <summary>
        /// Prints a partial (X) shift-close report on the default printer from oParameter. Its
        /// sections are stock movements, per-document-type summaries, cash movements, a sales
        /// summary, cash count, deleted items and price changes. Each section after stock is
        /// printed only when its query returns rows.
        /// </summary>
        public void Imprimir_CierreTurno(int iConsulta, int iTurno, int iTerminal, string sFecha, int iVendedor, string sSerieDocumento, string sCodTurno, Empresa_View oCompany, ConfigVentasDto oConfigVentas, ConfigAlmacenDto oConfigAlmacen, ParameterAmbrosiaDto oParameter)
        {
            TerminalesBE oTerminalsBE = TerminalesBE.Instance;
            // The terminal is needed for the sede, warehouse, currency and id used in the later
            // filters.
            Terminales_View oTerminal = oTerminalsBE.SearchById(new Terminales_View { ID = iTerminal }, ref oResultBE);

            // Document types summarized in the loop below, each paired with the heading printed
            // above its block.
            List<Item_View> lEnum = new List<Item_View>();
            lEnum.Add(new Item_View() { Nombre = "RESUMEN NOTA DE VENTAS X", Codigo = (int)Enum_Documentos_SUNAT.TICKET });
            lEnum.Add(new Item_View() { Nombre = "RESUMEN BOLETAS X", Codigo = (int)Enum_Documentos_SUNAT.BOLETA });
            lEnum.Add(new Item_View() { Nombre = "RESUMEN FACTURAS X", Codigo = (int)Enum_Documentos_SUNAT.FACTURA });

            // Returns before printing anything if the default printer is offline. The terminal
            // lookup above has already run by then.
            if (!Impresora.Instance.PrinterOnline(oParameter.NameImpresora)) return;
            Ticket oTicket = new Ticket(oParameter.Id_TipoImpresora, oParameter.NameImpresora);
            // iConsulta == 1 marks a reprint; the duplicate banner is printed above the company
            // header.
            if (iConsulta == 1)
            {
                oTicket.TextoCentro("*** D U P L I C A D O ***", false, true);
            }
            General.Processes.Imprimir.Instance.Crear_Encabezado(oCompany, oTicket, null, oConfigVentas);

            oTicket.lineasIgual();
            oTicket.TextoCentro("CIERRE PARCIAL (X)", false, true);
            oTicket.NewLine();
            oTicket.TextoExtremos("Fecha : " + sFecha, "Turno : # " + sCodTurno);
            oTicket.TextoExtremos("Serie : " + sSerieDocumento, "Hora : " + DateTime.Now.ToString("HH:mm:ss"));
            oTicket.NewLine();
            oTicket.TextoCentro("VENTAS Y STOCK", false, false);
            oTicket.lineasGuio();

            CierreTurnoBE oCierreBE = CierreTurnoBE.Instance;

            // Stock movements are filtered by terminal, its sede and warehouse, turn, date, seller
            // and company.
            var lMovimientos = oCierreBE.Search(new FilterCierreTurno
            {
                Id_Terminal = iTerminal,
                Id_Sede = oTerminal.Id_Sede.GetValueOrDefault(),
                Id_Almacen = oTerminal.Id_Almacen.GetValueOrDefault(),
                Id_Turno = iTurno,
                FechaTurno = sFecha,
                Id_Vendedor = iVendedor,
                Id_Empresa = oCompany.ID


            }, ref oResultBE);

            oTicket.EncabezadoVentasStock();
            General.Processes.Imprimir.Instance.Cargar_Movimientos_Stock(lMovimientos, oTicket);
            oTicket.NewLine();
            oTicket.NewLine();
            foreach (var oEn in lEnum)
            {
                List<Resumen_Ventas> lVentas = CierreTurnoBE.Instance.ResumenMovimientosByTerminal(new FilterCierreTurno { Id_Turno = iTurno, Id_Documento = oEn.Codigo,
                    FechaTurno = sFecha, Id_Terminal = iTerminal, Id_Vendedor = iVendedor }, ref oResultBE);
                // A document-type block is printed only when rows exist and the first row's
                // ValorEntero is nonzero. For example, a first row with ValorEntero 0 hides the
                // whole block, even if later rows have values.
                if (lVentas.Count > 0 && lVentas.FirstOrDefault().ValorEntero != 0)
                {
                    oTicket.TextoCentro(oEn.Nombre, false, true);
                    oTicket.NewLine();
                    oTicket.lineasGuio();
                    foreach (var v in lVentas)
                    {
                        // Rows are formatted by ID. IDs 1 and 4 are integers with group
                        // separators, 2 and 3 are preformatted text, and 5 to 9 are money with
                        // Config_Dec_Precio decimals. Rows with any other ID are not printed.
                        switch (v.ID)
                        {
                            case 1:
                                oTicket.TextoExtremos(v.Descripcion, v.ValorEntero.ToString("N0"));
                                break;
                            case 2:
                            case 3:
                                oTicket.TextoExtremos(v.Descripcion, v.ValorTexto);
                                break;
                            case 4:
                                oTicket.TextoExtremos(v.Descripcion, v.ValorEntero.ToString("N0"));
                                break;
                            case 5:
                            case 6:
                            case 7:
                            case 8:
                            case 9:
                                // With Config_Dec_Precio = 2 the format is "N2", so 15.5 prints as
                                // 15.50; with 0 it prints as 16.
                                oTicket.TextoExtremos(v.Descripcion, v.ValorMoney.ToString($"N{oConfigAlmacen.Config_Dec_Precio}"));
                                break;
                        }
                    }
                    oTicket.NewLine();
                    oTicket.NewLine();
                }
            }

            MovimientosCajaBE moviCajaBE = MovimientosCajaBE.Instance;
            // Cash movements of type APERTURA are fetched for one day: both the start and end
            // dates are sFecha. They are also filtered by the terminal's sede, currency and id.
            var lMoviCaja = moviCajaBE.Search(new MovimientosCaja_View()
            {
                Id_Sede = oTerminal.Id_Sede,
                Tipo = (int)Enum_MovCaja.APERTURA,
                Fecha_Inicio = sFecha,
                Fecha_Fin = sFecha,
                Id_Moneda = oTerminal.Id_Moneda,
                Id_Terminal = oTerminal.ID
            }, ref oResultBE);

            if (lMoviCaja.Count > 0)
            {
                oTicket.TextoCentro("MOVIMIENTOS DE CAJA X", false, false);
                oTicket.lineasGuio();
                General.Processes.Imprimir.Instance.Cargar_Mov_Caja(lMoviCaja, oTicket, oConfigAlmacen);
                oTicket.NewLine();
                oTicket.NewLine();
            }

            List<Resumen_Ventas> lResumenVentas = CierreTurnoBE.Instance.ResumenVentasByTerminal(new FilterCierreTurno { Id_Turno = iTurno, Id_Empresa = oCompany.ID,
                FechaTurno = sFecha, Id_Terminal = oTerminal.ID, Id_Vendedor = iVendedor }, ref oResultBE);
            if (lResumenVentas.Count > 0)
            {
                oTicket.TextoCentro("RESUMEN DE VENTAS X", false, false);
                oTicket.lineasGuio();
                foreach (var v in lResumenVentas)
                {
                    // IDs 1 to 6 are printed as money. A dashed line goes under IDs 3 and 5 so
                    // their groups read as subtotals. Other IDs are skipped.
                    switch (v.ID)
                    {
                        case 1:
                        case 2:
                        case 3:
                            oTicket.TextoExtremos(v.Descripcion, v.ValorMoney.ToString($"N{oConfigAlmacen.Config_Dec_Precio}"));
                            if (v.ID == 3)
                            {
                                oTicket.TextoExtremos("", "---------");
                            }
                            break;
                        case 4:
                        case 5:
                            oTicket.TextoExtremos(v.Descripcion, v.ValorMoney.ToString($"N{oConfigAlmacen.Config_Dec_Precio}"));
                            if (v.ID == 5)
                            {
                                oTicket.TextoExtremos("", "---------");
                            }
                            break;
                        case 6:
                            oTicket.TextoExtremos(v.Descripcion, v.ValorMoney.ToString($"N{oConfigAlmacen.Config_Dec_Precio}"));
                            break;
                    }
                }
                oTicket.NewLine();
                oTicket.NewLine();
            }

            // Unlike the earlier summaries, the cash count, deleted items and price changes are
            // filtered only by terminal, date and turn, not by seller.
            List<Arqueo_Caja> lArqueoCaja = CierreTurnoBE.Instance.ArqueoCajaByTerminal(new FilterCierreTurno { Id_Terminal = oTerminal.ID, FechaTurno = sFecha
                ,Id_Turno = iTurno }, ref oResultBE);
            if (lArqueoCaja.Count > 0)
            {
                oTicket.TextoCentro("ARQUEO DE CAJA", false, false);
                oTicket.lineasGuio();
                General.Processes.Imprimir.Instance.Cargar_Arqueo(lArqueoCaja, oTicket, oConfigAlmacen);
                oTicket.NewLine();
                oTicket.NewLine();
            }

            List<Articulos_Eliminados> lArticuloseliminados = CierreTurnoBE.Instance.ArticulosEliminadosByTerminal(new FilterCierreTurno { Id_Terminal = oTerminal.ID,
                FechaTurno = sFecha, Id_Turno = iTurno }, ref oResultBE);
            if (lArticuloseliminados.Count > 0)
            {
                oTicket.TextoCentro("PEDIDOS ELIMINADOS", false, false);
                oTicket.lineasGuio();
                General.Processes.Imprimir.Instance.Cargar_Pedidos_Eliminados(lArticuloseliminados, oTicket, oConfigAlmacen);
                oTicket.NewLine();
                oTicket.NewLine();
            }

            // Price changes come back as the same Articulos_Eliminados rows used for deleted
            // items.
            List<Articulos_Eliminados> lCambioPrecio = CierreTurnoBE.Instance.CambioPrecioByTerminal(new FilterCierreTurno
            {
                Id_Terminal = oTerminal.ID,
                FechaTurno = sFecha,
                Id_Turno = iTurno
            }, ref oResultBE);
            if (lCambioPrecio.Count > 0)
            {
                oTicket.TextoCentro("PRODUCTOS/CAMBIO PRECIO", false, false);
                oTicket.lineasGuio();
                General.Processes.Imprimir.Instance.Cargar_Cambio_Precio(lCambioPrecio, oTicket, oConfigAlmacen);
                // This section adds its own double line, so when it prints, two double lines
                // appear in a row before the final cut.
                oTicket.lineasIgual();
                oTicket.NewLine();
            }

            oTicket.lineasIgual();
            oTicket.NewLine();
            oTicket.NewLine();
            oTicket.NewLine();
            oTicket.NewLine();
            oTicket.CortaTicket();
            oTicket.ImprimirTicket(0);
        }

        /// <summary>
        /// Renders texto as a PDF417 barcode and returns it as a standalone Bitmap.
        /// </summary>
        public Bitmap Creapdf417(string texto)
        {

            BarcodePDF417 pdf417 = new BarcodePDF417();
            // Options is cleared and then replaced below, so only PDF417_FORCE_BINARY stays in
            // effect. Error correction is fixed at level 8.
            pdf417.Options = 0x0;
            pdf417.ErrorLevel = 8;//Nivel de Correccion
            pdf417.Options = BarcodePDF417.PDF417_FORCE_BINARY;

            // Text is encoded as ISO-8859-1 bytes. Characters outside that set become the
            // encoder's replacement character, '?', before encoding.
            pdf417.Text = Encoding.GetEncoding("ISO-8859-1").GetBytes(texto);
            // A new Bitmap copy is returned and the intermediate drawing image disposed.
            using (Image image = pdf417.CreateDrawingImage(Color.Black, Color.White)) return new Bitmap(image);
        }



    }
}

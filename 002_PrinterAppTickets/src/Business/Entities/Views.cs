/*
 * Plain row types that SqlHelper.Lista fills by matching the selected column names to property
 * names, ignoring case. A column with no matching property is dropped, and a NULL column leaves
 * the property at its default value.
 */
using System.Collections.Generic;

namespace Business.Entities.Views
{
    public class Empresa_View
    {
        public int ID { get; set; }
        public string Emp_Ruc { get; set; }
        public string Emp_RazonSocial { get; set; }
        public string Emp_Direccion { get; set; }
        public string Emp_WebSite { get; set; }
    }

    /// <summary>
    /// Crear_Encabezado prints these two lines only when a Sede_View is passed in.
    /// </summary>
    public class Sede_View
    {
        public string Sed_Descripcion { get; set; }
        public string Sed_Direccion { get; set; }
    }

    public class Comandas_View
    {
        public int ID { get; set; }
        public int? Id_OrdenPedido { get; set; }
        /// <summary>
        /// ComandasBE fills this with DD/MM/YYYY text, not a date value.
        /// </summary>
        public string Com_Fecha { get; set; }
        public string Com_Hora { get; set; }
        public string Com_Correlativo { get; set; }
        /// <summary>
        /// Filled from the waiter's name through an alias; null when the order has no employee.
        /// </summary>
        public string Mozo { get; set; }
        /// <summary>One print target per product of the comanda.</summary>
        public List<Impresion_View> Impresion { get; set; } = new List<Impresion_View>();
    }

    /// <summary>A product's printer: an empty route falls back to the link's printer.</summary>
    public class Impresion_View
    {
        public int Id_Producto { get; set; }
        /// <summary>
        /// 0 when the product has no printer, through the query's COALESCE.
        /// </summary>
        public int Id_TipoImpresora { get; set; }
        /// <summary>
        /// An empty string, not null, when the product has no printer.
        /// </summary>
        public string Imp_Ruta { get; set; }
        public int Imp_IsAndroid { get; set; }
    }

    public class OrdenPedido_View
    {
        public int ID { get; set; }
        public string Orpe_NroCorrelativo { get; set; }
        public int? Id_Empleado { get; set; }
        public string ApellidosNombres { get; set; }
        public string Ane_NroDocumento { get; set; }
        /// <summary>
        /// Filled from nropiso through the snropiso alias; sNroMesas is filled the same way from
        /// nromesas.
        /// </summary>
        public string sNroPiso { get; set; }
        public string sNroMesas { get; set; }
    }

    /// <summary>A line of an order, a comanda or a sale.</summary>
    public class Detalle_OrdenPedido_View
    {
        public decimal Cantidad { get; set; }
        public string Pro_Descripcion { get; set; }
        public decimal Precio { get; set; }
        /// <summary>
        /// Only OrdenPedidoBE's line queries fill this; sale lines leave it null.
        /// </summary>
        public string Observacion { get; set; }
    }

    /// <summary>A sale document with its type, branch and client.</summary>
    public class Ventas_View
    {
        public int ID { get; set; }
        public int? Id_Terminal { get; set; }
        public int Id_TipoDocumento { get; set; }
        public int? Id_Empleado { get; set; }
        public int? Id_Vendedor { get; set; }
        public string Sed_Descripcion { get; set; }
        public string Sed_Direccion { get; set; }
        public string Doc_Nombre { get; set; }
        public string Vent_Serie { get; set; }
        public string Vent_Correlativo { get; set; }
        /// <summary>
        /// DD/MM/YYYY text for display; Vent_FechaDoc holds the same date as YYYY-MM-DD.
        /// </summary>
        public string Vent_Fecha { get; set; }
        public string Vent_Hora { get; set; }
        public string Vent_FechaDoc { get; set; }
        public string Vent_TipoDoc { get; set; }
        public string Vent_RucCliente { get; set; }
        public string Vent_Descripcion { get; set; }
        public string Vent_Direccion { get; set; }
        public string Vent_ResumenFirma { get; set; }
        /// <summary>
        /// Imprimir prints a null IGV or total as 0.
        /// </summary>
        public decimal? Vent_Igv { get; set; }
        public decimal? Vent_Total { get; set; }
    }

    public class Serie_Documentos_View
    {
        public int Id_Documento { get; set; }
        /// <summary>
        /// The route of the printer used for documents of type Id_Documento on that terminal.
        /// </summary>
        public string Ser_RutaImpresora { get; set; }
    }

    public class Terminales_View
    {
        public int ID { get; set; }
        public int Id_TipoImpresora { get; set; }
        public int? Id_Sede { get; set; }
        public int? Id_Almacen { get; set; }
        public int? Id_Moneda { get; set; }
    }

    public class Empleado_View
    {
        public int ID { get; set; }
        public int Id_Empresa { get; set; }
        public string ApellidosNombres { get; set; }
    }

    public class Item_View
    {
        public string Nombre { get; set; }
        public int Codigo { get; set; }
    }

    /// <summary>A cash movement; as a filter, the fields of the shift's terminal and date.</summary>
    public class MovimientosCaja_View
    {
        public int? Id_Sede { get; set; }
        public int Tipo { get; set; }
        /// <summary>
        /// As a filter, the inclusive date range, given as text that the query casts to date; the
        /// rows returned leave both fields null.
        /// </summary>
        public string Fecha_Inicio { get; set; }
        public string Fecha_Fin { get; set; }
        public int? Id_Moneda { get; set; }
        public int Id_Terminal { get; set; }
        public string Descripcion { get; set; }
        public decimal Monto { get; set; }
    }
}

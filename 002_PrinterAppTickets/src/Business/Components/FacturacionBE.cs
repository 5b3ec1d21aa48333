/*
 * Fetches a sale document, with its branch and document type name, and its lines for printing.
 */
using Accessories;
using Business.Entities;
using Business.Entities.Views;
using System;
using System.Collections.Generic;

namespace Business.Components
{
    public class FacturacionBE
    {
        private static readonly Lazy<FacturacionBE> lazy = new Lazy<FacturacionBE>(() => new FacturacionBE());
        public static FacturacionBE Instance { get { return lazy.Value; } }
        private FacturacionBE() { }

        /// <summary>The sale document with its type name and branch.</summary>
        public List<Ventas_View> Search(int Id_Venta, ref ResultBE oResult)
        {
            // The date comes back twice: as DD/MM/YYYY text for display and as YYYY-MM-DD in
            // Vent_FechaDoc. The LEFT JOINs keep a sale whose branch or document type is missing,
            // with those names left null.
            return SqlHelper.Lista<Ventas_View>(
                "SELECT v.id, v.id_terminal, v.id_tipodocumento, v.id_empleado, v.id_vendedor, s.sed_descripcion, s.sed_direccion, d.doc_nombre, " +
                "v.vent_serie, v.vent_correlativo, to_char(v.vent_fecha, 'DD/MM/YYYY') AS vent_fecha, v.vent_hora, " +
                "to_char(v.vent_fecha, 'YYYY-MM-DD') AS vent_fechadoc, v.vent_tipodoc, v.vent_ruccliente, v.vent_descripcion, v.vent_direccion, " +
                "v.vent_resumenfirma, v.vent_igv, v.vent_total FROM venta v LEFT JOIN sede s ON s.id = v.id_sede " +
                "LEFT JOIN documento d ON d.id = v.id_tipodocumento WHERE v.id = @p0", ref oResult, Id_Venta);
        }

        public List<Detalle_OrdenPedido_View> SearchDetalle(int Id_Venta, ref ResultBE oResult)
        {
            // No observacion column is selected, so Observacion stays null in these rows; lines
            // come in their id order.
            return SqlHelper.Lista<Detalle_OrdenPedido_View>("SELECT d.cantidad, p.pro_descripcion, d.precio FROM detalle_venta d " +
                "JOIN producto p ON p.id = d.id_producto WHERE d.id_venta = @p0 ORDER BY d.id", ref oResult, Id_Venta);
        }
    }
}

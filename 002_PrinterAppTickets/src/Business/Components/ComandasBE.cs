/*
 * Loads comandas with their waiter and, for each comanda, the printer that each of its products
 * goes to, so a caller can split the printing by product.
 */
using Accessories;
using Business.Entities;
using Business.Entities.Views;
using System;
using System.Collections.Generic;

namespace Business.Components
{
    public class ComandasBE
    {
        private static readonly Lazy<ComandasBE> lazy = new Lazy<ComandasBE>(() => new ComandasBE());
        public static ComandasBE Instance { get { return lazy.Value; } }
        private ComandasBE() { }

        /// <summary>
        /// The comandas of an order (Id_OrdenPedido) or the one comanda Id_Comanda, each with a
        /// print target per product; ids are positive, so a 0 matches nothing.
        /// </summary>
        public List<Comandas_View> Search(int Id_OrdenPedido, int Id_Comanda, ref ResultBE oResult)
        {
            // Because of the OR, one call can fetch every comanda of an order or just one comanda.
            // The date comes back as DD/MM/YYYY text, and the LEFT JOIN leaves Mozo null when the
            // order has no employee.
            var lista = SqlHelper.Lista<Comandas_View>(
                "SELECT c.id, c.id_ordenpedido, to_char(c.com_fecha, 'DD/MM/YYYY') AS com_fecha, c.com_hora, c.com_correlativo, e.apellidosnombres AS mozo " +
                "FROM comanda c JOIN orden_pedido o ON o.id = c.id_ordenpedido LEFT JOIN empleado e ON e.id = o.id_empleado " +
                "WHERE c.id_ordenpedido = @p0 OR c.id = @p1 ORDER BY c.id", ref oResult, Id_OrdenPedido, Id_Comanda);
            foreach (var oC in lista)
            {
                // Runs one extra query per comanda. It reuses oResult, so after the loop oResult
                // holds only the outcome of the last query, and a failing query leaves that
                // comanda with an empty list. COALESCE turns a product with no printer into type 0
                // with an empty route.
                oC.Impresion = SqlHelper.Lista<Impresion_View>(
                    "SELECT DISTINCT d.id_producto, COALESCE(i.id_tipoimpresora, 0) AS id_tipoimpresora, COALESCE(i.imp_ruta, '') AS imp_ruta, " +
                    "COALESCE(i.imp_isandroid, 0) AS imp_isandroid FROM detalle_ordenpedido d JOIN producto p ON p.id = d.id_producto " +
                    "LEFT JOIN impresora i ON i.id = p.id_impresora WHERE d.id_comanda = @p0 ORDER BY d.id_producto", ref oResult, oC.ID);
            }
            return lista;
        }
    }
}

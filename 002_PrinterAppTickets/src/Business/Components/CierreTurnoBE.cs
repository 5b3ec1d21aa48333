/*
 * Runs the SQL behind each section of a shift-closing report and returns the rows as typed lists
 * through SqlHelper.Lista, against the selected company database. The sales queries share the
 * sVentasTurno filter, so every such caller passes terminal, shift, date and seller first, as @p0
 * to @p3, and only then any extra values. The summary queries return Resumen_Ventas rows numbered
 * by id, and the printing side picks each figure by that number. The cash count and the item log
 * use their own parameter orders. Each method returns an empty list, with oResult filled, when its
 * query fails.
 */
using Accessories;
using Business.Entities;
using Business.Entities.Search.CierreTurno;
using System;
using System.Collections.Generic;

namespace Business.Components
{
    /// <summary>
    /// The shift report's figures, computed from the stored sales, lines, cash movements, cash
    /// count and item log of one terminal, shift and date.
    /// </summary>
    public class CierreTurnoBE
    {
        /// <summary>
        /// One shared instance, built the first time Instance is read; the private constructor
        /// keeps other code from creating more.
        /// </summary>
        private static readonly Lazy<CierreTurnoBE> lazy = new Lazy<CierreTurnoBE>(() => new CierreTurnoBE());
        public static CierreTurnoBE Instance { get { return lazy.Value; } }
        private CierreTurnoBE() { }

        // The sales of terminal @p0, shift @p1 and date @p2, of seller @p3 (0: every seller).
        private const string sVentasTurno = "v.id_terminal = @p0 AND v.id_turno = @p1 AND v.vent_fecha = CAST(@p2 AS date) AND (@p3 = 0 OR v.id_vendedor = @p3)";

        /// <summary>The quantity of each product sold in the shift (annulled sales left out) and its stock.</summary>
        public List<Movimiento_Stock> Search(FilterCierreTurno oFiltro, ref ResultBE oResult)
        {
            // Rows are grouped by product description, so the same product sold in two tickets
            // adds up: 2 and 3 give cantidad 5. The stock join uses warehouse @p4, and COALESCE
            // gives 0 for a product with no stock row there. @p5 limits the sales to the branch.
            // The aliases cantidad and stock match the Movimiento_Stock properties by name.
            return SqlHelper.Lista<Movimiento_Stock>(
                "SELECT p.pro_descripcion, SUM(d.cantidad) AS cantidad, COALESCE(MAX(s.stock), 0) AS stock FROM venta v " +
                "JOIN detalle_venta d ON d.id_venta = v.id JOIN producto p ON p.id = d.id_producto " +
                "LEFT JOIN stock s ON s.id_producto = p.id AND s.id_almacen = @p4 " +
                "WHERE " + sVentasTurno + " AND v.id_sede = @p5 AND NOT v.vent_anulado GROUP BY p.pro_descripcion ORDER BY p.pro_descripcion",
                ref oResult, oFiltro.Id_Terminal, oFiltro.Id_Turno, oFiltro.FechaTurno, oFiltro.Id_Vendedor, oFiltro.Id_Almacen, oFiltro.Id_Sede);
        }

        /// <summary>
        /// The documents of one type: 1 count, 2 first and 3 last number, 4 annulled count, and the
        /// amounts of the valid ones: 5 taxable, 6 IGV, 7 total, 8 cash, 9 card.
        /// </summary>
        public List<Resumen_Ventas> ResumenMovimientosByTerminal(FilterCierreTurno oFiltro, ref ResultBE oResult)
        {
            // The CTE aggregates without GROUP BY, so it always yields one row, and all nine rows
            // come back even for a document type with no documents: counts 0, amounts 0, and DEL
            // and AL null (ValorTexto stays null because Lista skips DBNull). The count and the
            // first and last numbers include annulled documents; every amount leaves them out.
            // Payment form 1 is cash and 2 is card, and taxable is total minus IGV. Example: two
            // valid 118.00 tickets with 18.00 IGV each plus one annulled ticket give 3 documents,
            // 1 annulled, 200.00 taxable, 36.00 IGV and 236.00 total. The column names come from
            // the first SELECT.
            return SqlHelper.Lista<Resumen_Ventas>(
                "WITH t AS (SELECT COUNT(*)::int AS n, MIN(vent_serie || '-' || vent_correlativo) AS del, MAX(vent_serie || '-' || vent_correlativo) AS al, " +
                "(COUNT(*) FILTER (WHERE vent_anulado))::int AS anulados, " +
                "COALESCE(SUM(vent_total - vent_igv) FILTER (WHERE NOT vent_anulado), 0) AS gravada, COALESCE(SUM(vent_igv) FILTER (WHERE NOT vent_anulado), 0) AS igv, " +
                "COALESCE(SUM(vent_total) FILTER (WHERE NOT vent_anulado), 0) AS total, " +
                "COALESCE(SUM(vent_total) FILTER (WHERE NOT vent_anulado AND vent_formapago = 1), 0) AS efectivo, " +
                "COALESCE(SUM(vent_total) FILTER (WHERE NOT vent_anulado AND vent_formapago = 2), 0) AS tarjeta " +
                "FROM venta v WHERE " + sVentasTurno + " AND v.id_tipodocumento = @p4) " +
                "SELECT 1 AS id, 'DOCUMENTOS EMITIDOS' AS descripcion, n AS valorentero, '' AS valortexto, 0.0 AS valormoney FROM t " +
                "UNION ALL SELECT 2, 'DEL', 0, del, 0 FROM t UNION ALL SELECT 3, 'AL', 0, al, 0 FROM t " +
                "UNION ALL SELECT 4, 'ANULADOS', anulados, '', 0 FROM t UNION ALL SELECT 5, 'OP. GRAVADA', 0, '', gravada FROM t " +
                "UNION ALL SELECT 6, 'I.G.V.', 0, '', igv FROM t UNION ALL SELECT 7, 'TOTAL', 0, '', total FROM t " +
                "UNION ALL SELECT 8, 'EFECTIVO', 0, '', efectivo FROM t UNION ALL SELECT 9, 'TARJETA', 0, '', tarjeta FROM t ORDER BY 1",
                ref oResult, oFiltro.Id_Terminal, oFiltro.Id_Turno, oFiltro.FechaTurno, oFiltro.Id_Vendedor, oFiltro.Id_Documento);
        }

        /// <summary>
        /// 1 cash sales, 2 card sales, 3 total sales, 4 opening and income, 5 expenses, 6 cash in the
        /// till; no rows for a shift with neither sales nor cash movements.
        /// </summary>
        public List<Resumen_Ventas> ResumenVentasByTerminal(FilterCierreTurno oFiltro, ref ResultBE oResult)
        {
            // Sales (a) follow the seller filter and drop annulled ones, while cash movements (m)
            // match only terminal, shift and date. Movement types 1 and 2 count as income and type
            // 3 as expense. n adds the row counts of both sets, and every row requires n > 0, so a
            // shift with neither gives an empty list rather than six zeros. Only id, descripcion
            // and valormoney are selected, so ValorEntero stays 0 and ValorTexto null. Example:
            // cash sales 150, card 80, opening 100 and expense 30 give 150, 80, 230, 100, 30 and a
            // till of 150 + 100 − 30 = 220; card sales never enter the till.
            return SqlHelper.Lista<Resumen_Ventas>(
                "WITH a AS (SELECT * FROM venta v WHERE " + sVentasTurno + " AND NOT v.vent_anulado), " +
                "m AS (SELECT * FROM movimiento_caja WHERE id_terminal = @p0 AND id_turno = @p1 AND fecha = CAST(@p2 AS date)), " +
                "t AS (SELECT (SELECT COALESCE(SUM(vent_total), 0) FROM a WHERE vent_formapago = 1) AS efectivo, " +
                "(SELECT COALESCE(SUM(vent_total), 0) FROM a WHERE vent_formapago = 2) AS tarjeta, " +
                "(SELECT COALESCE(SUM(vent_total), 0) FROM a) AS total, " +
                "(SELECT COALESCE(SUM(monto), 0) FROM m WHERE tipo IN (1, 2)) AS ingresos, (SELECT COALESCE(SUM(monto), 0) FROM m WHERE tipo = 3) AS egresos, " +
                "(SELECT COUNT(*) FROM a) + (SELECT COUNT(*) FROM m) AS n) " +
                "SELECT 1 AS id, 'VENTAS EFECTIVO' AS descripcion, efectivo AS valormoney FROM t WHERE n > 0 " +
                "UNION ALL SELECT 2, 'VENTAS TARJETA', tarjeta FROM t WHERE n > 0 UNION ALL SELECT 3, 'TOTAL VENTAS', total FROM t WHERE n > 0 " +
                "UNION ALL SELECT 4, 'APERTURA E INGRESOS', ingresos FROM t WHERE n > 0 UNION ALL SELECT 5, 'EGRESOS', egresos FROM t WHERE n > 0 " +
                "UNION ALL SELECT 6, 'EFECTIVO EN CAJA', efectivo + ingresos - egresos FROM t WHERE n > 0 ORDER BY 1",
                ref oResult, oFiltro.Id_Terminal, oFiltro.Id_Turno, oFiltro.FechaTurno, oFiltro.Id_Vendedor);
        }

        /// <summary>The cash count by denomination, largest first.</summary>
        public List<Arqueo_Caja> ArqueoCajaByTerminal(FilterCierreTurno oFiltro, ref ResultBE oResult)
        {
            // Here @p1 is the date and @p2 the shift, unlike sVentasTurno, so the arguments follow
            // this query's own order and not that of the other methods.
            return SqlHelper.Lista<Arqueo_Caja>("SELECT denominacion, cantidad FROM arqueo_caja WHERE id_terminal = @p0 AND fecha = CAST(@p1 AS date) " +
                "AND id_turno = @p2 ORDER BY denominacion DESC", ref oResult, oFiltro.Id_Terminal, oFiltro.FechaTurno, oFiltro.Id_Turno);
        }

        /// <summary>
        /// Items deleted during the shift: log type 1.
        /// </summary>
        public List<Articulos_Eliminados> ArticulosEliminadosByTerminal(FilterCierreTurno oFiltro, ref ResultBE oResult)
        {
            return ArticulosLog(oFiltro, 1, ref oResult);
        }

        /// <summary>
        /// Price changes during the shift: log type 2.
        /// </summary>
        public List<Articulos_Eliminados> CambioPrecioByTerminal(FilterCierreTurno oFiltro, ref ResultBE oResult)
        {
            return ArticulosLog(oFiltro, 2, ref oResult);
        }

        /// <summary>The item log of the shift: type 1 deleted items, 2 price changes.</summary>
        private List<Articulos_Eliminados> ArticulosLog(FilterCierreTurno oFiltro, int iTipo, ref ResultBE oResult)
        {
            // precio_anterior is aliased so that it fills PrecioAnterior, and rows come back in
            // log id order. Both public wrappers run this one query and differ only in the type
            // value bound to @p3.
            return SqlHelper.Lista<Articulos_Eliminados>("SELECT p.pro_descripcion, l.cantidad, l.precio_anterior AS precioanterior, l.precio, l.usuario " +
                "FROM articulo_log l JOIN producto p ON p.id = l.id_producto WHERE l.id_terminal = @p0 AND l.fecha = CAST(@p1 AS date) AND l.id_turno = @p2 " +
                "AND l.tipo = @p3 ORDER BY l.id", ref oResult, oFiltro.Id_Terminal, oFiltro.FechaTurno, oFiltro.Id_Turno, iTipo);
        }
    }
}

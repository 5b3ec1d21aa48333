/*
 * Lists cash movements, using the same view class as both the filter and the row type.
 */
using Accessories;
using Business.Entities;
using Business.Entities.Views;
using System;
using System.Collections.Generic;

namespace Business.Components
{
    public class MovimientosCajaBE
    {
        private static readonly Lazy<MovimientosCajaBE> lazy = new Lazy<MovimientosCajaBE>(() => new MovimientosCajaBE());
        public static MovimientosCajaBE Instance { get { return lazy.Value; } }
        private MovimientosCajaBE() { }

        /// <summary>The movements of the filter's type for its terminal, branch and currency between its dates.</summary>
        public List<MovimientosCaja_View> Search(MovimientosCaja_View oFiltro, ref ResultBE oResult)
        {
            // BETWEEN includes both end dates, which are passed as text and cast to date. A null
            // Id_Sede or Id_Moneda is bound as NULL, and an equality with NULL matches no row, so
            // the result is then empty. In the rows returned, Fecha_Inicio and Fecha_Fin stay null
            // because they are not selected.
            return SqlHelper.Lista<MovimientosCaja_View>(
                "SELECT id_sede, tipo, id_moneda, id_terminal, descripcion, monto FROM movimiento_caja " +
                "WHERE id_sede = @p0 AND tipo = @p1 AND fecha BETWEEN CAST(@p2 AS date) AND CAST(@p3 AS date) AND id_moneda = @p4 AND id_terminal = @p5 ORDER BY id",
                ref oResult, oFiltro.Id_Sede, oFiltro.Tipo, oFiltro.Fecha_Inicio, oFiltro.Fecha_Fin, oFiltro.Id_Moneda, oFiltro.Id_Terminal);
        }
    }
}

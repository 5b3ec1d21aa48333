/*
 * Fetches a terminal's printer type, branch, warehouse and currency.
 */
using Accessories;
using Business.Entities;
using Business.Entities.Views;
using System;
using System.Linq;

namespace Business.Components
{
    public class TerminalesBE
    {
        private static readonly Lazy<TerminalesBE> lazy = new Lazy<TerminalesBE>(() => new TerminalesBE());
        public static TerminalesBE Instance { get { return lazy.Value; } }
        private TerminalesBE() { }

        public Terminales_View SearchById(Terminales_View oTerminal, ref ResultBE oResult)
        {
            // Only ID is read from the argument. The result is null when no terminal matches or
            // when the query fails.
            return SqlHelper.Lista<Terminales_View>("SELECT id, id_tipoimpresora, id_sede, id_almacen, id_moneda FROM terminal WHERE id = @p0",
                ref oResult, oTerminal.ID).FirstOrDefault();
        }
    }
}

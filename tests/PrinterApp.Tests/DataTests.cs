/*
 * Checks the queries behind the shift-close ticket against the seeded PostgreSQL data. xUnit
 * builds a new instance for each test, so the constructor first has the program look up the seed
 * RUC. That lookup leaves SqlHelper's static connection settings pointing at the company database.
 * The tests then call CierreTurnoBE and EmpresaBE directly, sharing one ResultBE that carries any
 * error.
 */
using Accessories;
using Accessories.enumerator;
using Business.Components;
using Business.Entities;
using Business.Entities.Search.CierreTurno;
using System.Linq;
using System.Reflection;
using Xunit;
using static PrinterApp.Tests.Printer;

namespace PrinterApp.Tests
{
    /// <summary>The data rules the tickets rest on, against the seeded PostgreSQL.</summary>
    public class DataTests
    {
        ResultBE oResult = new ResultBE();

        /// <summary>
        /// Runs PrinterApp.Tickets' private static Main in this process with a single argument, the
        /// link that Printer.Link builds from the fields.
        /// </summary>
        static void Main(params object[] fields)
        {
            typeof(PrinterApp.Tickets.Imprimir).Assembly.GetType("PrinterApp.Tickets.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { Link(fields) } });
        }

        static FilterCierreTurno Shift(int vendedor = 0, int turno = 1)
        {
            return new FilterCierreTurno { Id_Terminal = 1, Id_Sede = 1, Id_Almacen = 1, Id_Turno = turno, FechaTurno = "2026-12-01", Id_Vendedor = vendedor };
        }

        public DataTests()
        {
            // The company database of the seed RUC, as the program selects it.
            SqlHelper.Server = SqlHelper.Database = SqlHelper.UserDatabase = SqlHelper.PasswordDatabase = null;
            // Process type 9 prints nothing, so the only lasting effect is the RUC lookup's change
            // to SqlHelper's static settings.
            Main(9, 1, Ruc, "admin");
        }

        [Fact]
        public void RucLookupSelectsTheCompanyDatabaseAndAnUnknownRucNone()
        {
            Assert.Equal("localhost", SqlHelper.Server);
            Assert.Equal("printerapp_empresa", SqlHelper.Database);
            Assert.Equal("printerapp", SqlHelper.UserDatabase);
            Assert.Equal("printerapp", SqlHelper.PasswordDatabase);

            SqlHelper.Database = null;
            // An unknown RUC leaves Database null instead of selecting a database.
            Main(9, 1, "99999999999", "admin");
            Assert.Null(SqlHelper.Database);
        }

        [Fact]
        public void DocumentSummaryCountsAnnulledButSumsOnlyValidSales()
        {
            var f = Shift();
            f.Id_Documento = (int)Enum_Documentos_SUNAT.BOLETA;
            var rows = CierreTurnoBE.Instance.ResumenMovimientosByTerminal(f, ref oResult).ToDictionary(r => r.ID);
            // Row 1 counts 2 boletas, the annulled one included. Row 3 gives the last number, and
            // row 4 gives the 1 annulled. Rows 7 and 8 give 58, the valid boleta's total alone.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, rows.Keys);
            Assert.Equal(2, rows[1].ValorEntero);
            Assert.Equal("B001-00000002", rows[3].ValorTexto);
            Assert.Equal(1, rows[4].ValorEntero);
            Assert.Equal(49.15m, rows[5].ValorMoney);
            Assert.Equal(58m, rows[7].ValorMoney);
            Assert.Equal(58m, rows[8].ValorMoney);
            Assert.Equal(0m, rows[9].ValorMoney);
        }

        [Fact]
        public void SalesSummaryAddsCashMovementsToCashSales()
        {
            var rows = CierreTurnoBE.Instance.ResumenVentasByTerminal(Shift(), ref oResult);
            // Values come ordered by ID. The third, 96, is 66 + 30. The sixth, 171, is the first
            // plus the fourth less the fifth: 66 + 120 − 15.
            Assert.Equal(new[] { 66m, 30m, 96m, 120m, 15m, 171m }, rows.OrderBy(r => r.ID).Select(r => r.ValorMoney));
        }

        [Fact]
        public void SummariesKeepToTheSellerAndShift()
        {
            var f = Shift(vendedor: 1);
            f.Id_Documento = (int)Enum_Documentos_SUNAT.BOLETA;
            Assert.Equal(0, CierreTurnoBE.Instance.ResumenMovimientosByTerminal(f, ref oResult).First(r => r.ID == 1).ValorEntero);
            // Seller 1 has no sales, while seller 2 has all 96, the same as the unfiltered total.
            Assert.Equal(0m, CierreTurnoBE.Instance.ResumenVentasByTerminal(Shift(vendedor: 1), ref oResult).First(r => r.ID == 3).ValorMoney);
            Assert.Equal(96m, CierreTurnoBE.Instance.ResumenVentasByTerminal(Shift(vendedor: 2), ref oResult).First(r => r.ID == 3).ValorMoney);
            Assert.Empty(CierreTurnoBE.Instance.ResumenVentasByTerminal(Shift(turno: 2), ref oResult));
            Assert.Empty(CierreTurnoBE.Instance.Search(Shift(turno: 2), ref oResult));
        }

        [Fact]
        public void StockSectionCountsOnlyValidSales()
        {
            // LOMO SALTADO shows 2 sold and 50 in stock, the figures the cierre ticket prints on
            // its line.
            var lomo = CierreTurnoBE.Instance.Search(Shift(), ref oResult).Single(m => m.Pro_Descripcion == "LOMO SALTADO");
            Assert.Equal(2m, lomo.Cantidad);
            Assert.Equal(50m, lomo.Stock);
        }

        [Fact]
        public void AFailedQuerySetsTheErrorAndGivesNoRows()
        {
            // A database that does not exist makes the company lookup return null, with Error set
            // and a message. A later query on the same ResultBE then returns no rows instead of
            // throwing.
            SqlHelper.Database = "printerapp_missing";
            Assert.Null(EmpresaBE.Instance.getEmpresaByRuc(Ruc, ref oResult));
            Assert.True(oResult.Error);
            Assert.NotEmpty(oResult.Mensaje);
            Assert.Empty(CierreTurnoBE.Instance.ResumenVentasByTerminal(Shift(), ref oResult));
        }
    }
}

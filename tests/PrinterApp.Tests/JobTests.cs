/*
 * Runs the program end to end for each ticket type through Printer.Print. Print starts the program
 * under Mono with a link built from the fields and requires exit code 0 within two minutes. It
 * returns every ticket sent to a CUPS queue, in job order, with its queue and its PDF text. The
 * fields begin with the process type, an id, the RUC and the user. Spacing follows Ticket's
 * 40-character columns, so the regexes match it with \s+.
 */
using Business.Entities.Views;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static PrinterApp.Tests.Printer;

namespace PrinterApp.Tests
{
    /// <summary>Each ticket type, printed by PrinterApp.Tickets from a link on the seed data.</summary>
    public class JobTests
    {
        [Fact]
        public void ComandaByIdPrintsEachProductOnItsStationAndSkipsAndroid()
        {
            // The link names CAJA80, but the one ticket lands on COCINA80, the product's station,
            // and CHICHA never appears in it.
            var tickets = Print(1, 1, Ruc, "admin", 1, "CAJA80");
            var t = Assert.Single(tickets);
            Assert.Equal("COCINA80", t.Queue);
            Assert.Contains("C O M A N D A", t.Text);
            Assert.Contains("Nro: C-0001", t.Text);
            Assert.Matches(@"2\s+LOMO SALTADO", t.Text);
            Assert.Contains("Usuario : admin", t.Text);
            Assert.DoesNotContain("CHICHA", t.Text);
        }

        [Fact]
        public void ComandasOfAnOrderPrintAndAnEmptyRouteFallsBackToTheLinkPrinter()
        {
            // Id -2 prints every comanda of the order given last. The second ticket's product has
            // an empty route, so it falls back to the link's CAJA80 after the kitchen ticket.
            var tickets = Print(1, -2, Ruc, "admin", 1, "CAJA80", 1);
            Assert.Equal(new[] { "COCINA80", "CAJA80" }, tickets.Select(t => t.Queue));
            Assert.Contains("LOMO SALTADO", tickets[0].Text);
            Assert.Contains("Nro: C-0002", tickets[1].Text);
            Assert.Contains("CEVICHE MIXTO", tickets[1].Text);
        }

        [Fact]
        public void ComandaFromTheLinkPrintsItsStoredLinesAndSkipsAnOfflinePrinter()
        {
            // Id -1 takes the comanda itself from the link's last field, serialized to JSON,
            // instead of from the database.
            var comanda = new Comandas_View
            {
                ID = 2, Id_OrdenPedido = 1, Com_Fecha = "02/12/2026", Com_Hora = "20:15", Com_Correlativo = "C-0077", Mozo = "LINK",
                Impresion = new List<Impresion_View>
                {
                    new Impresion_View { Id_Producto = 3, Id_TipoImpresora = 1, Imp_Ruta = "" },
                    new Impresion_View { Id_Producto = 3, Id_TipoImpresora = 1, Imp_Ruta = "APAGADA" }
                }
            };
            // Product 3 has two print entries. The empty route falls back to CAJA80, while the one
            // naming APAGADA, which is no queue, prints nothing, so exactly one ticket results.
            var t = Assert.Single(Print(1, -1, Ruc, "admin", 1, "CAJA80", JsonConvert.SerializeObject(comanda)));
            Assert.Equal("CAJA80", t.Queue);
            Assert.Contains("02/12/2026 20:15", t.Text);
            Assert.Contains("Nro: C-0077", t.Text);
            Assert.Contains("CEVICHE MIXTO", t.Text);
            Assert.Contains("Trabajador : LINK", t.Text);
        }

        [Fact]
        public void PreCuentaListsTheOrderWithItsWaiterAndTotal()
        {
            // The user "caja?" puts a '/' in the link's Base64.
            Assert.Contains("/", Link(2, 1, Ruc, "caja?", 2, "CAJA80"));
            var t = Assert.Single(Print(2, 1, Ruc, "caja?", 2, "CAJA80"));
            Assert.Equal("CAJA80", t.Queue);
            Assert.Contains("RESTAURANTE EL BUEN SABOR S.A.C.", t.Text);
            Assert.Contains("PRE-CUENTA", t.Text);
            Assert.Contains("Caja      : caja?", t.Text);
            Assert.Contains("Mesero    : PEREZ GOMEZ, JUAN", t.Text);
            // The line reads 2 × 25.00 = 50.00, laid out by Ticket.FormatoArticulo.
            Assert.Matches(@"2\s+LOMO SALTADO\s+25\.00\s+50\.00", t.Text);
            Assert.Matches(@"TOTAL\s+88\.00", t.Text);
        }

        [Theory]
        [InlineData(2, "CAJA80")] // order 2 has no waiter
        [InlineData(1, "")]       // no printer named
        public void PreCuentaPrintsNothingWithoutWaiterOrPrinter(int order, string printer)
        {
            // Either gap ends the run with exit code 0 and no print job.
            Assert.Empty(Print(2, order, Ruc, "admin", 2, printer));
        }

        [Fact]
        public void BoletaPrintsWithItsQrAndThenTheDuplicate()
        {
            // A boleta gives two tickets on CAJA80: the original with its QR, then a duplicate.
            var tickets = Print(3, 1, Ruc, "admin");
            Assert.Equal(2, tickets.Count);
            Assert.All(tickets, t => Assert.Equal("CAJA80", t.Queue));
            Assert.Contains("BOLETA DE VENTA ELECTRONICA", tickets[0].Text);
            Assert.Contains("B001-00000001", tickets[0].Text);
            Assert.Contains("GARCIA LOPEZ, MARIA", tickets[0].Text);
            Assert.Matches(@"TOTAL\s+58\.00", tickets[0].Text);
            Assert.Contains("Xq3vR8kLm2PzT9wY5sAeQ1uB7nC=", tickets[0].Text);
            // pdftotext sees only text, so a row in pdfimages' listing is what shows that a
            // picture reached the PDF.
            Assert.Contains("image", Tool("pdfimages", $"-list \"{tickets[0].Pdf}\""));
            Assert.Contains("D U P L I C A D O", tickets[1].Text);
            Assert.Matches(@"1 CHICHA MORADA\s+8\.00", tickets[1].Text);
        }

        [Fact]
        public void NotaDeVentaPrintsWithoutDuplicate()
        {
            var t = Assert.Single(Print(3, 3, Ruc, "admin"));
            Assert.Contains("T001-00000001", t.Text);
            Assert.DoesNotContain("D U P L I C A D O", t.Text);
        }

        [Fact]
        public void SaleWithoutClientDocumentCashierOrSellerLeavesThoseOut()
        {
            var t = Assert.Single(Print(3, 5, Ruc, "admin"));
            Assert.Contains("T001-00000002", t.Text);
            Assert.Contains("R.U.C. :", t.Text);
            Assert.Contains("CLIENTE VARIOS", t.Text);
            Assert.DoesNotContain("Cajero", t.Text);
            Assert.DoesNotContain("Vendedor", t.Text);
        }

        [Fact]
        public void CierreTurnoSumsTheShift()
        {
            // Process 4 with id 0. The later fields carry the shift, whose date matches DataTests'
            // Shift, along with series B001 and queue CAJA80.
            var t = Assert.Single(Print(4, 0, Ruc, "admin", 1, 1, "2026-12-01", 0, "B001", "0001", 2, "CAJA80"));
            Assert.DoesNotContain("D U P L I C A D O", t.Text);
            Assert.Contains("CIERRE PARCIAL (X)", t.Text);
            Assert.Matches(@"LOMO SALTADO\s+2\s+50", t.Text);
            Assert.Matches(@"RESUMEN BOLETAS X\s+-+\s+DOCUMENTOS EMITIDOS\s+2\s+DEL\s+B001-00000001\s+AL\s+B001-00000002\s+ANULADOS\s+1", t.Text);
            // TOTAL VENTAS 96.00 is cash 66 plus card 30. EFECTIVO EN CAJA 171.00 is 66 plus 120
            // of openings and income, less 15, matching the rows DataTests checks.
            Assert.Matches(@"TARJETA\s+30\.00", t.Text);
            Assert.Matches(@"APERTURA DE CAJA\s+100\.00", t.Text);
            Assert.Matches(@"TOTAL VENTAS\s+96\.00", t.Text);
            Assert.Matches(@"EFECTIVO EN CAJA\s+171\.00", t.Text);
            Assert.Matches(@"TOTAL ARQUEO\s+160\.00", t.Text);
            Assert.Matches(@"PEDIDOS ELIMINADOS\s+-+\s+1 CHICHA MORADA\s+8\.00", t.Text);
            Assert.Matches(@"25\.00 -> 22\.00", t.Text);
        }

        [Fact]
        public void CierreReprintOfASellerWithoutSalesHasTheBannerAndNoDocumentSummaries()
        {
            // Only the second and eighth fields change, both to 1. Cash sales fall to 0.00 and the
            // boleta summary disappears, while openings and income stay at 120.00.
            var t = Assert.Single(Print(4, 1, Ruc, "admin", 1, 1, "2026-12-01", 1, "B001", "0001", 2, "CAJA80"));
            Assert.Contains("D U P L I C A D O", t.Text);
            Assert.DoesNotContain("RESUMEN BOLETAS X", t.Text);
            Assert.Matches(@"VENTAS EFECTIVO\s+0\.00", t.Text);
            Assert.Matches(@"APERTURA E INGRESOS\s+120\.00", t.Text);
        }

        [Theory]
        [InlineData("99999999999", 3, 1)] // a RUC the master database lacks
        [InlineData(Ruc, 9, 1)]           // a process type outside 1 to 4
        [InlineData(Ruc, 3, 0)]           // a sale id that is not positive
        public void NothingPrintsForAnUnknownRucTypeOrId(string ruc, int type, int id)
        {
            Assert.Empty(Print(type, id, ruc, "admin"));
        }

        [Fact]
        public void Creapdf417GivesAReadablePdf417()
        {
            // Ñ and ú lie outside ASCII but inside ISO-8859-1, so the round trip holds only if the
            // encoder and the reader both use that character set.
            const string data = "20123456789|03|B001|00000001|8.85|58.00|2026-12-01|1|45678912|Ñandú";
            using (var bm = PrinterApp.Tickets.Imprimir.Instance.Creapdf417(data))
            {
                var reader = new ZXing.BarcodeReader { Options = { PossibleFormats = new[] { ZXing.BarcodeFormat.PDF_417 }, TryHarder = true, CharacterSet = "ISO-8859-1" } };
                Assert.Equal(data, reader.Decode(bm)?.Text);
            }
        }

        [Fact]
        public void LaunchWithoutLinkEndsQuietly()
        {
            // With no argument, the program must exit with code 0 within 60 seconds.
            using (var p = Start())
            {
                Assert.True(p.WaitForExit(60000));
                Assert.Equal(0, p.ExitCode);
            }
        }

        [Fact]
        public void BadBase64ShowsTheErrorAndPrintsNothing()
        {
            // Taken before the start, so that Printed counts only the jobs of this run.
            int before = LastJob();
            using (var p = Start("printer:%%%"))
            {
                // The program waits on its message box; it must not end nor print.
                Assert.False(p.WaitForExit(8000));
                // Kill ends the waiting process. Printed then waits for idle queues and checks
                // that no job came after 'before'.
                p.Kill();
            }
            Assert.Empty(Printed(before));
        }
    }
}

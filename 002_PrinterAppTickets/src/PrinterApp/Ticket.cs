using Accessories.enumerator;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using ZXing;
using ZXing.Common;

namespace PrinterApp
{
    /// <summary>
    /// A ticket for an 80 mm printer: it collects lines of 40 characters and prints them with a
    /// PrintDocument on the named printer, in a monospaced font.
    /// </summary>
    public class Ticket
    {
        public const int Ancho = 40;
        /// <summary>Quantity, description, unit price and amount of a line: 40 characters.</summary>
        public const string FormatoArticulo = "{0,-5}{1,-19}{2,8}{3,8}";
        /// <summary>Product, quantity sold and stock: 40 characters.</summary>
        public const string FormatoStock = "{0,-24}{1,8}{2,8}";

        private class Linea
        {
            public string Texto;
            public bool Negrita;
            public bool Grande;
        }

        private readonly int iTipoImpresora;
        private readonly string sImpresora;
        // A null entry marks a cut: what follows it goes on a new page.
        private readonly List<Linea> lineas = new List<Linea>();

        /// <summary>A logo printed first when the file exists.</summary>
        public string ImagePath { get; set; }
        /// <summary>Text printed last as a QR code by ImprimirTicket(1) on the 80 mm bitmap printer.</summary>
        public string PrintQR { get; set; }

        public Ticket(int iTipoImpresora, string sImpresora)
        {
            this.iTipoImpresora = iTipoImpresora;
            this.sImpresora = sImpresora;
        }

        public void lineasGuio() { Agrega(new string('-', Ancho)); }
        public void lineasIgual() { Agrega(new string('=', Ancho)); }
        public void NewLine() { Agrega(""); }

        /// <summary>Centred text, wrapped at 40 characters.</summary>
        public void TextoCentro(string sTexto, bool bNegrita, bool bGrande)
        {
            foreach (string s in Partir(sTexto))
                lineas.Add(new Linea { Texto = s.PadLeft((Ancho + s.Length) / 2), Negrita = bNegrita, Grande = bGrande });
        }

        public void TextoIzquierda(string sTexto)
        {
            foreach (string s in Partir(sTexto)) Agrega(s);
        }

        /// <summary>Left text and right text on one line; the left one is cut to make room.</summary>
        public void TextoExtremos(string sIzquierda, string sDerecha)
        {
            sIzquierda = sIzquierda ?? "";
            sDerecha = sDerecha ?? "";
            int iLibre = Ancho - sDerecha.Length - 1;
            if (sIzquierda.Length > iLibre) sIzquierda = sIzquierda.Substring(0, Math.Max(0, iLibre));
            Agrega(sIzquierda.PadRight(Ancho - sDerecha.Length) + sDerecha);
        }

        public void AgregaArticulo(string sCantidad, string sDescripcion, string sPrecio, string sImporte)
        {
            if (sDescripcion.Length > 18) sDescripcion = sDescripcion.Substring(0, 18);
            Agrega(string.Format(FormatoArticulo, sCantidad, sDescripcion, sPrecio, sImporte));
        }

        public void EncabezadoVenta() { Agrega(string.Format(FormatoArticulo, "CANT", "DESCRIPCION", "P.UNIT", "IMPORTE")); }
        public void EncabezadoComanda_II() { Agrega("CANT  DESCRIPCION"); }
        public void EncabezadoVentasStock() { Agrega(string.Format(FormatoStock, "PRODUCTO", "VENDIDO", "STOCK")); }

        /// <summary>The paper cut: lines added after it print on a new page.</summary>
        public void CortaTicket() { lineas.Add(null); }

        /// <summary>
        /// Prints the logo, the lines and, when iQR is 1 on the 80 mm bitmap printer, the PrintQR
        /// text as a QR code.
        /// </summary>
        public void ImprimirTicket(int iQR)
        {
            bool bQR = iQR == 1 && iTipoImpresora == (int)Enum_TipoImpresora.POS_80mm_Bitmap && !string.IsNullOrEmpty(PrintQR);
            int i = 0;
            bool bLogo = !string.IsNullOrEmpty(ImagePath) && File.Exists(ImagePath);
            using (var pd = new PrintDocument())
            {
                pd.PrinterSettings.PrinterName = sImpresora;
                pd.DocumentName = "Ticket " + sImpresora;
                pd.PrintPage += (sender, e) =>
                {
                    // Drawn in points: the margins, in hundredths of an inch, are converted.
                    e.Graphics.PageUnit = GraphicsUnit.Point;
                    float x = e.MarginBounds.Left * 0.72f, y = e.MarginBounds.Top * 0.72f, fin = e.MarginBounds.Bottom * 0.72f - 14;
                    if (bLogo)
                    {
                        using (Image logo = Image.FromFile(ImagePath))
                        {
                            e.Graphics.DrawImage(logo, x, y, logo.Width, logo.Height);
                            y += logo.Height;
                        }
                        bLogo = false;
                    }
                    while (i < lineas.Count)
                    {
                        Linea l = lineas[i++];
                        if (l == null)
                        {
                            if (i < lineas.Count) { e.HasMorePages = true; return; }
                            continue;
                        }
                        using (var font = new Font(FontFamily.GenericMonospace, l.Grande ? 10 : 8, l.Negrita ? FontStyle.Bold : FontStyle.Regular))
                        {
                            e.Graphics.DrawString(l.Texto, font, Brushes.Black, x, y);
                            y += font.GetHeight(e.Graphics);
                        }
                        if (y > fin && i < lineas.Count) { e.HasMorePages = true; return; }
                    }
                    if (bQR)
                    {
                        var writer = new BarcodeWriter { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 150, Height = 150, Margin = 1 } };
                        using (Bitmap qr = writer.Write(PrintQR))
                            e.Graphics.DrawImage(qr, x + (e.MarginBounds.Width * 0.72f - qr.Width) / 2, y, qr.Width, qr.Height);
                    }
                };
                pd.Print();
            }
        }

        private void Agrega(string sTexto)
        {
            lineas.Add(new Linea { Texto = sTexto });
        }

        /// <summary>Splits text at spaces into pieces of at most 40 characters.</summary>
        private static IEnumerable<string> Partir(string sTexto)
        {
            string resto = (sTexto ?? "").TrimEnd();
            while (resto.Length > Ancho)
            {
                int corte = resto.LastIndexOf(' ', Ancho);
                if (corte <= 0) corte = Ancho;
                yield return resto.Substring(0, corte).TrimEnd();
                resto = resto.Substring(corte).TrimStart();
            }
            yield return resto;
        }
    }
}

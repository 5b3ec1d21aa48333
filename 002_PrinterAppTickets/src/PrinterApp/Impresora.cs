/*
 * Keeps one shared instance, built on the first read of Instance. Its PrinterOnline reports
 * whether a name exactly matches an installed printer, case included.
 */
using System;
using System.Drawing.Printing;
using System.Linq;

namespace PrinterApp
{
    public class Impresora
    {
        private static readonly Lazy<Impresora> lazy = new Lazy<Impresora>(() => new Impresora());
        public static Impresora Instance { get { return lazy.Value; } }
        private Impresora() { }

        /// <summary>True when a printer of that name is installed.</summary>
        public bool PrinterOnline(string sImpresora)
        {
            return PrinterSettings.InstalledPrinters.Cast<string>().Contains(sImpresora);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

// The tests share the CUPS queues and SqlHelper's static settings, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrinterApp.Tests
{
    /// <summary>One ticket that reached a queue of the printer stand-in, as a cups-pdf file.</summary>
    public class Printed
    {
        public string Queue;
        public string Pdf;
        public string Text;
    }

    /// <summary>Starts PrinterApp.Tickets under Mono with a link and reads back what it printed.</summary>
    public static class Printer
    {
        public const string Ruc = "20123456789";
        // The build's copy, not the test runner's shadow copy, which lacks the program's libraries.
        static readonly string Exe = new Uri(typeof(PrinterApp.Tickets.Imprimir).Assembly.CodeBase).LocalPath;
        static readonly string PdfDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

        /// <summary>The link of the fields: "printer:" and the Base64 of the fields joined by '|'.</summary>
        public static string Link(params object[] fields)
        {
            return "printer:" + Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join("|", fields)));
        }

        /// <summary>Starts the program under Mono with the given arguments (none, or the link).</summary>
        public static Process Start(params string[] args)
        {
            string arguments = string.Join(" ", new[] { Exe }.Concat(args).Select(a => $"\"{a}\""));
            return Process.Start(new ProcessStartInfo("mono", arguments) { UseShellExecute = false });
        }

        /// <summary>Runs the program to its end and returns the tickets it printed, in order.</summary>
        public static List<Printed> Print(params object[] fields)
        {
            int before = LastJob();
            using (var p = Start(Link(fields)))
            {
                Assert.True(p.WaitForExit(120000), "the program did not end");
                Assert.Equal(0, p.ExitCode);
            }
            return Printed(before);
        }

        /// <summary>The tickets of the jobs after job number <paramref name="after"/>, once the queues are idle.</summary>
        public static List<Printed> Printed(int after)
        {
            for (int i = 0; i < 120 && Tool("lpstat", "-o").Trim() != ""; i++) Thread.Sleep(500);
            return Jobs().Where(j => j.Key > after).OrderBy(j => j.Key).Select(j =>
            {
                string pdf = null;
                for (int i = 0; i < 60 && (pdf = FindPdf(j.Key)) == null; i++) Thread.Sleep(500);
                Assert.NotNull(pdf);
                return new Printed { Queue = j.Value, Pdf = pdf, Text = Tool("pdftotext", $"-layout \"{pdf}\" -") };
            }).ToList();
        }

        /// <summary>The cups-pdf file of a job, whose name ends with its job number, or null while there is none.</summary>
        static string FindPdf(int job)
        {
            return Directory.Exists(PdfDir) ? Directory.GetFiles(PdfDir, "*job_" + job + ".pdf").FirstOrDefault() : null;
        }

        public static int LastJob()
        {
            return Jobs().Keys.DefaultIfEmpty(0).Max();
        }

        /// <summary>The finished jobs by number, each with its queue, from "QUEUE-N user size date" lines.</summary>
        static Dictionary<int, string> Jobs()
        {
            return Tool("lpstat", "-W completed -o").Split('\n').Select(l => l.Split(' ')[0]).Where(l => l.Contains("-"))
                .ToDictionary(l => int.Parse(l.Substring(l.LastIndexOf('-') + 1)), l => l.Substring(0, l.LastIndexOf('-')));
        }

        public static string Tool(string file, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }
    }
}

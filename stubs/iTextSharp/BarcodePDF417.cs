// Stand-in for iTextSharp's BarcodePDF417, whose NuGet package (iTextSharp) is not served here.
// It holds only the members that Imprimir.Creapdf417 calls and hands the encoding to ZXing.Net.
using System.Drawing;
using System.Text;
using ZXing;
using ZXing.PDF417;
using ZXing.PDF417.Internal;

namespace iTextSharp.text.pdf
{
    public class BarcodePDF417
    {
        /// <summary>Options flag: encode the Text bytes in byte compaction.</summary>
        public const int PDF417_FORCE_BINARY = 32;

        public int Options { get; set; }
        /// <summary>Error correction level, 0 to 8.</summary>
        public int ErrorLevel { get; set; } = 2;
        /// <summary>The bytes to encode, read as ISO-8859-1.</summary>
        public byte[] Text { get; set; }

        /// <summary>The barcode drawn in the given colours.</summary>
        public Image CreateDrawingImage(Color foreground, Color background)
        {
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.PDF_417,
                Options = new PDF417EncodingOptions
                {
                    ErrorCorrection = (PDF417ErrorCorrectionLevel)ErrorLevel,
                    Compaction = (Options & PDF417_FORCE_BINARY) != 0 ? Compaction.BYTE : Compaction.AUTO,
                    CharacterSet = "ISO-8859-1",
                    Margin = 0
                },
                Renderer = new ZXing.Rendering.BitmapRenderer { Foreground = foreground, Background = background }
            };
            return writer.Write(Encoding.GetEncoding("ISO-8859-1").GetString(Text ?? new byte[0]));
        }
    }
}

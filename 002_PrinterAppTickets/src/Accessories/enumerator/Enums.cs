namespace Accessories.enumerator
{
    /// <summary>Printer types: the 80 mm bitmap printer takes the logo and the QR.</summary>
    public enum Enum_TipoImpresora
    {
        POS_80mm_Bitmap = 2
    }

    /// <summary>SUNAT document type codes.</summary>
    public enum Enum_Documentos_SUNAT
    {
        FACTURA = 1,
        BOLETA = 3,
        TICKET = 12
    }

    /// <summary>Sale types; the sales config names one for its duplicate.</summary>
    public enum enumTiposVenta
    {
        TICKET = 1
    }

    /// <summary>Cash movement types.</summary>
    public enum Enum_MovCaja
    {
        APERTURA = 1
    }
}

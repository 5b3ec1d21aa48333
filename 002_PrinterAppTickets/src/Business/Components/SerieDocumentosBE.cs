/*
 * Lists, for a terminal, the printer route set up for each document type.
 */
using Accessories;
using Business.Entities;
using Business.Entities.Views;
using System;
using System.Collections.Generic;

namespace Business.Components
{
    public class SerieDocumentosBE
    {
        private static readonly Lazy<SerieDocumentosBE> lazy = new Lazy<SerieDocumentosBE>(() => new SerieDocumentosBE());
        public static SerieDocumentosBE Instance { get { return lazy.Value; } }
        private SerieDocumentosBE() { }

        public List<Serie_Documentos_View> SearchByTerminal(int Id_Terminal, ref ResultBE oResult)
        {
            // One row per series entry, in id order; a terminal with no entries gives an empty
            // list.
            return SqlHelper.Lista<Serie_Documentos_View>("SELECT id_documento, ser_rutaimpresora FROM serie_documentos WHERE id_terminal = @p0 ORDER BY id",
                ref oResult, Id_Terminal);
        }
    }
}

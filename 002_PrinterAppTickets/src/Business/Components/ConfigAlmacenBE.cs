/*
 * Reads a company's warehouse settings; here that is only the number of decimals used for prices.
 */
using Accessories;
using Business.Entities;
using Business.Entities.DTOs;
using System;
using System.Collections.Generic;

namespace Business.Components
{
    public class ConfigAlmacenBE
    {
        private static readonly Lazy<ConfigAlmacenBE> lazy = new Lazy<ConfigAlmacenBE>(() => new ConfigAlmacenBE());
        public static ConfigAlmacenBE Instance { get { return lazy.Value; } }
        private ConfigAlmacenBE() { }

        public List<ConfigAlmacenDto> Search(int Id_Empresa, ref ResultBE oResult)
        {
            // The column maps to Config_Dec_Precio, which Imprimir.Monto uses; a company with no
            // row gives an empty list.
            return SqlHelper.Lista<ConfigAlmacenDto>("SELECT config_dec_precio FROM config_almacen WHERE id_empresa = @p0", ref oResult, Id_Empresa);
        }
    }
}

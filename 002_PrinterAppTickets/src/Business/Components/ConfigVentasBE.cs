/*
 * Reads a company's sales settings: the two ticket footer lines and the sale type that gets a
 * duplicate.
 */
using Accessories;
using Business.Entities;
using Business.Entities.DTOs;
using System;
using System.Collections.Generic;

namespace Business.Components
{
    public class ConfigVentasBE
    {
        private static readonly Lazy<ConfigVentasBE> lazy = new Lazy<ConfigVentasBE>(() => new ConfigVentasBE());
        public static ConfigVentasBE Instance { get { return lazy.Value; } }
        private ConfigVentasBE() { }

        public List<ConfigVentasDto> Search(int Id_Empresa, ref ResultBE oResult)
        {
            // The column names match the ConfigVentasDto properties when case is ignored; with no
            // row for the company the list is empty.
            return SqlHelper.Lista<ConfigVentasDto>("SELECT config_pie_1, config_pie_2, config_printduplicate FROM config_ventas WHERE id_empresa = @p0",
                ref oResult, Id_Empresa);
        }
    }
}

/*
 * Fetches the company with the given RUC: its id, name, address and website.
 */
using Accessories;
using Business.Entities;
using Business.Entities.Views;
using System;
using System.Linq;

namespace Business.Components
{
    public class EmpresaBE
    {
        private static readonly Lazy<EmpresaBE> lazy = new Lazy<EmpresaBE>(() => new EmpresaBE());
        public static EmpresaBE Instance { get { return lazy.Value; } }
        private EmpresaBE() { }

        public Empresa_View getEmpresaByRuc(string sRuc, ref ResultBE oResult)
        {
            // FirstOrDefault gives null both when no company has that RUC and when the query
            // fails; only oResult.Error tells the two apart.
            return SqlHelper.Lista<Empresa_View>("SELECT id, emp_ruc, emp_razonsocial, emp_direccion, emp_website FROM empresa WHERE emp_ruc = @p0",
                ref oResult, sRuc).FirstOrDefault();
        }
    }
}

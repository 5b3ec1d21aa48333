/*
 * Fetches one employee's name, checked against the employee's company.
 */
using Accessories;
using Business.Entities;
using Business.Entities.Views;
using System;
using System.Collections.Generic;

namespace Business.Components
{
    public class EmpleadoBE
    {
        private static readonly Lazy<EmpleadoBE> lazy = new Lazy<EmpleadoBE>(() => new EmpleadoBE());
        public static EmpleadoBE Instance { get { return lazy.Value; } }
        private EmpleadoBE() { }

        /// <summary>The employee of that id within the given company.</summary>
        public List<Empleado_View> SearchById(Empleado_View oEmpleado, ref ResultBE oResult)
        {
            // Both the id and the company must match, so an employee of another company gives an
            // empty list. Only ID and Id_Empresa are read from the argument.
            return SqlHelper.Lista<Empleado_View>("SELECT id, id_empresa, apellidosnombres FROM empleado WHERE id = @p0 AND id_empresa = @p1",
                ref oResult, oEmpleado.ID, oEmpleado.Id_Empresa);
        }
    }
}

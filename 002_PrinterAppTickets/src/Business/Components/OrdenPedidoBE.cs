/*
 * Fetches an order header and its lines, either all of them or only one product's lines within one
 * comanda.
 */
using Accessories;
using Business.Entities;
using Business.Entities.Views;
using System;
using System.Collections.Generic;

namespace Business.Components
{
    public class OrdenPedidoBE
    {
        private static readonly Lazy<OrdenPedidoBE> lazy = new Lazy<OrdenPedidoBE>(() => new OrdenPedidoBE());
        public static OrdenPedidoBE Instance { get { return lazy.Value; } }
        private OrdenPedidoBE() { }

        /// <summary>
        /// The column list shared by both line queries; it ends in a space so that the appended
        /// WHERE stays a separate word.
        /// </summary>
        private const string sDetalle = "SELECT d.cantidad, p.pro_descripcion, d.precio, d.observacion FROM detalle_ordenpedido d " +
            "JOIN producto p ON p.id = d.id_producto ";

        /// <summary>The order with its waiter's name.</summary>
        public List<OrdenPedido_View> SearchById(int Id_Pedido, ref ResultBE oResult)
        {
            // nropiso and nromesas are aliased to match sNroPiso and sNroMesas, and the LEFT JOIN
            // keeps an order that has no waiter.
            return SqlHelper.Lista<OrdenPedido_View>(
                "SELECT o.id, o.orpe_nrocorrelativo, o.id_empleado, e.apellidosnombres, o.ane_nrodocumento, o.nropiso AS snropiso, o.nromesas AS snromesas " +
                "FROM orden_pedido o LEFT JOIN empleado e ON e.id = o.id_empleado WHERE o.id = @p0", ref oResult, Id_Pedido);
        }

        public List<Detalle_OrdenPedido_View> SearchDetalle(int Id_Pedido, ref ResultBE oResult)
        {
            // Every line of the order, in id order.
            return SqlHelper.Lista<Detalle_OrdenPedido_View>(sDetalle + "WHERE d.id_ordenpedido = @p0 ORDER BY d.id", ref oResult, Id_Pedido);
        }

        /// <summary>The lines of a comanda for one product.</summary>
        public List<Detalle_OrdenPedido_View> SearchDetalleComanda(int Id_Comanda, int Id_Producto, ref ResultBE oResult)
        {
            // Only the lines of that product in that comanda, so each product's printer receives
            // just its own lines.
            return SqlHelper.Lista<Detalle_OrdenPedido_View>(sDetalle + "WHERE d.id_comanda = @p0 AND d.id_producto = @p1 ORDER BY d.id",
                ref oResult, Id_Comanda, Id_Producto);
        }
    }
}

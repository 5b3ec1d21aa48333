namespace Business.Entities.Search.CierreTurno
{
    /// <summary>The shift of a terminal; an Id_Vendedor of 0 takes every seller.</summary>
    public class FilterCierreTurno
    {
        public int Id_Terminal { get; set; }
        public int Id_Sede { get; set; }
        public int Id_Almacen { get; set; }
        public int Id_Turno { get; set; }
        public string FechaTurno { get; set; }
        public int Id_Vendedor { get; set; }
        public int Id_Empresa { get; set; }
        public int Id_Documento { get; set; }
    }

    /// <summary>A summary row; its ID says which value the report prints.</summary>
    public class Resumen_Ventas
    {
        public int ID { get; set; }
        public string Descripcion { get; set; }
        public int ValorEntero { get; set; }
        public string ValorTexto { get; set; }
        public decimal ValorMoney { get; set; }
    }

    /// <summary>A product sold in the shift and its stock in the terminal's warehouse.</summary>
    public class Movimiento_Stock
    {
        public string Pro_Descripcion { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Stock { get; set; }
    }

    public class Arqueo_Caja
    {
        public decimal Denominacion { get; set; }
        public int Cantidad { get; set; }
    }

    /// <summary>A deleted order item or a price change.</summary>
    public class Articulos_Eliminados
    {
        public string Pro_Descripcion { get; set; }
        public decimal Cantidad { get; set; }
        public decimal PrecioAnterior { get; set; }
        public decimal Precio { get; set; }
        public string Usuario { get; set; }
    }
}

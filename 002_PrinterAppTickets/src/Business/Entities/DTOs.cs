namespace Business.Entities.DTOs
{
    /// <summary>The master entry of a company: where its database lives.</summary>
    public class DataBaseDto
    {
        public string Servidor { get; set; }
        public string DataBase { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class ConfigVentasDto
    {
        public string Config_Pie_1 { get; set; }
        public string Config_Pie_2 { get; set; }
        /// <summary>The sale type (enumTiposVenta) whose value asks for a duplicate.</summary>
        public short Config_PrintDuplicate { get; set; }
    }

    public class ConfigAlmacenDto
    {
        /// <summary>Decimals printed in prices and amounts.</summary>
        public int Config_Dec_Precio { get; set; }
    }

    /// <summary>The printer named in the link.</summary>
    public class ParameterAmbrosiaDto
    {
        public int Id_TipoImpresora { get; set; }
        public string NameImpresora { get; set; }
    }
}

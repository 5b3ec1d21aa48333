namespace Accessories.Utils
{
    public static class GlobalVariables
    {
        /// <summary>False for this desktop program.</summary>
        public static bool IsWeb;
        /// <summary>The user of the link (field 3), printed on comandas and pre-cuentas.</summary>
        public static string UserName;
    }
}

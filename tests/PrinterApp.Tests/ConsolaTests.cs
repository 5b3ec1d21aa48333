/*
 * Reflects over Consola's public static string properties and requires at least one. It fails,
 * naming each property that returns null or an empty string.
 */
using Orchestration.Management;
using System.Linq;
using System.Reflection;
using Xunit;

namespace PrinterApp.Tests
{
    public class ConsolaTests
    {
        [Fact]
        public void EveryStringPropertyReturnsItsText()
        {
            var props = typeof(Consola).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(string)).ToList();
            Assert.NotEmpty(props);
            var empty = props.Where(p => string.IsNullOrEmpty((string)p.GetValue(null))).Select(p => p.Name).ToList();
            Assert.Empty(empty);
        }
    }
}

using Business.Entities;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Accessories
{
    /// <summary>
    /// Connection settings of the selected company database, assigned from the master entry of
    /// the RUC, and the one query routine that every business component runs through.
    /// </summary>
    public static class SqlHelper
    {
        public static string Server;
        public static string Database;
        public static string UserDatabase;
        public static string PasswordDatabase;

        public static string ConnectionString
        {
            get
            {
                return new NpgsqlConnectionStringBuilder
                {
                    Host = Server,
                    Database = Database,
                    Username = UserDatabase,
                    Password = PasswordDatabase
                }.ConnectionString;
            }
        }

        /// <summary>
        /// Runs the query with its values bound as @p0, @p1… and fills one T per row, each column
        /// into the property of the same name (case ignored). A failure is kept in oResult and
        /// gives an empty list.
        /// </summary>
        public static List<T> Lista<T>(string sConexion, string sql, ref ResultBE oResult, params object[] valores) where T : new()
        {
            var lista = new List<T>();
            try
            {
                using (var cn = new NpgsqlConnection(sConexion))
                using (var cmd = new NpgsqlCommand(sql, cn))
                {
                    for (int i = 0; i < valores.Length; i++)
                        cmd.Parameters.AddWithValue("p" + i, valores[i] ?? DBNull.Value);
                    cn.Open();
                    using (var dr = cmd.ExecuteReader())
                    {
                        var props = Enumerable.Range(0, dr.FieldCount)
                            .Select(c => typeof(T).GetProperties().FirstOrDefault(p => p.Name.Equals(dr.GetName(c), StringComparison.OrdinalIgnoreCase)))
                            .ToArray();
                        while (dr.Read())
                        {
                            T item = new T();
                            for (int c = 0; c < props.Length; c++)
                            {
                                if (props[c] == null || dr.IsDBNull(c)) continue;
                                Type t = Nullable.GetUnderlyingType(props[c].PropertyType) ?? props[c].PropertyType;
                                props[c].SetValue(item, Convert.ChangeType(dr.GetValue(c), t));
                            }
                            lista.Add(item);
                        }
                    }
                }
                oResult.Error = false;
            }
            catch (Exception ex)
            {
                oResult.Error = true;
                oResult.Mensaje = ex.Message;
                lista.Clear();
            }
            return lista;
        }

        /// <summary>The same query against the company database of the selected RUC.</summary>
        public static List<T> Lista<T>(string sql, ref ResultBE oResult, params object[] valores) where T : new()
        {
            return Lista<T>(ConnectionString, sql, ref oResult, valores);
        }
    }
}

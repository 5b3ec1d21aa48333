/*
 * Looks up, by RUC, the server, database and credentials of a company in the master database.
 */
using Accessories;
using Business.Entities;
using Business.Entities.DTOs;
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Business.Components
{
    /// <summary>Reads the master database named "Master" in the program's App.config.</summary>
    public class DataBasesBE
    {
        private static readonly Lazy<DataBasesBE> lazy = new Lazy<DataBasesBE>(() => new DataBasesBE());
        public static DataBasesBE Instance { get { return lazy.Value; } }
        private DataBasesBE() { }

        public List<DataBaseDto> Search(string sRuc, ref ResultBE oResult)
        {
            // Uses the Master connection string rather than SqlHelper.ConnectionString, because
            // this lookup supplies the values that property is built from. A missing Master entry
            // throws while the arguments are evaluated, outside Lista's catch.
            return SqlHelper.Lista<DataBaseDto>(ConfigurationManager.ConnectionStrings["Master"].ConnectionString,
                "SELECT servidor, database, username, password FROM databases WHERE ruc = @p0", ref oResult, sRuc);
        }
    }
}

/*
 * Turns a Base64 link argument into pipe-separated fields, finds the company's database by the RUC
 * field, and sends one print job to Imprimir according to the process type. Main sets the static
 * SqlHelper connection settings before the company and config lookups that follow it. The static
 * oResultBE is passed by ref to every lookup. DecodificarBase64 returns an empty string when
 * decoding fails, and Main then stops before any lookup.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using Business.Entities;
using Business.Components;
using PrinterApp;
using Accessories;
using Accessories.Utils;
using Newtonsoft.Json;
using Business.Entities.Views;
using Business.Entities.DTOs;

namespace PrinterApp.Tickets
{
    static class Program
    {
        /// <summary>
        /// Shared by every Search and lookup call through ref; nothing here reads its contents
        /// after the calls.
        /// </summary>
        static ResultBE oResultBE = new ResultBE();

        /// <summary>
        /// TipoProceso = {    1:comanda, 
        ///                    2:precuenta, 
        ///                    3:ticket, 
        ///                    4:cierre    }
        /// </summary>
        static void Main(string[] args)
        {
            // Without an argument there is no link to decode, so the process exits with code 0.
            if (args == null || args.Length == 0)
            {
                Environment.Exit(0);
                return;
            }

            GlobalVariables.IsWeb = false;
            // Drops the first 8 characters (the link's scheme prefix) and the '/' around the rest, then
            // Base64-decodes to UTF-8 and splits on '|'. Field 0 is the process type, 1 an id, 2
            // the company RUC, 3 the user name; the rest depend on the type.
            string[] sArgs = DecodificarBase64(args[0].Substring(8).Trim('/')).Split(new char[] { '|' });
            // A link that does not decode (its error already shown) ends the program here.
            if (sArgs.Length < 4) return;
            // Only the first matching database entry is used; if the RUC matches none, nothing is
            // printed and Main ends without a message.
            DataBaseDto oDataBaseSelectedDto = DataBasesBE.Instance.Search(sArgs[2], ref oResultBE).FirstOrDefault();
            if (oDataBaseSelectedDto != null)
            {
                // These settings are assigned before the company and config lookups below.
                SqlHelper.Server = oDataBaseSelectedDto.Servidor;
                SqlHelper.Database = oDataBaseSelectedDto.DataBase;
                SqlHelper.UserDatabase = oDataBaseSelectedDto.UserName;
                SqlHelper.PasswordDatabase = oDataBaseSelectedDto.Password;

                Empresa_View oEmpresaSelected_View = EmpresaBE.Instance.getEmpresaByRuc(sArgs[2], ref oResultBE);
                if (oEmpresaSelected_View != null)
                {
                    // FirstOrDefault lets either config be null, and that null is handed to
                    // Imprimir unchanged.
                    ConfigVentasDto oConfigVentasDto = ConfigVentasBE.Instance.Search(oEmpresaSelected_View.ID, ref oResultBE).FirstOrDefault();
                    ConfigAlmacenDto oConfigAlmacenDto = ConfigAlmacenBE.Instance.Search(oEmpresaSelected_View.ID, ref oResultBE).FirstOrDefault();
                    GlobalVariables.UserName = sArgs[3];

                    // A non-numeric process type makes Convert.ToInt32 throw; a number outside 1
                    // to 4 matches no case and nothing is printed.
                    switch (Convert.ToInt32(sArgs[0]))
                    {
                        // Fields 4 and 5 give the printer type and name. Field 1 picks the source:
                        // a positive id searches by that id in the second argument, -1 reads a
                        // comanda as JSON from field 6, and -2 searches with field 6 as the first
                        // argument. For example, "1|-2|RUC|user|1|P|15" searches with 15 first and
                        // 0 second. Zero or values below -2 print nothing.
                        case 1:
                            ParameterAmbrosiaDto oParameterAmbrosiaDto = new ParameterAmbrosiaDto {
                                Id_TipoImpresora = Convert.ToInt32(sArgs[4]),
                                NameImpresora = sArgs[5]
                            };

                            int id = Convert.ToInt32(sArgs[1]);
                            if (id > 0)
                            {
                                var result = ComandasBE.Instance.Search(0, id, ref oResultBE);
                                if (result.Count > 0)
                                {
                                    Imprimir.Instance.Imprimir_Comanda(result, oParameterAmbrosiaDto, oConfigVentasDto, oConfigAlmacenDto);
                                }
                            }
                            else if (id == -1)
                            {
                                // Field 6 holds raw JSON, which must contain no '|', since the
                                // decoded text was already split on that character.
                                var comanda = JsonConvert.DeserializeObject<Comandas_View>(sArgs[6]);
                                Imprimir.Instance.Imprimir_Comanda(comanda, oParameterAmbrosiaDto, oConfigVentasDto, oConfigAlmacenDto);
                            }
                            else if (id == -2)
                            {
                                var result = ComandasBE.Instance.Search(Convert.ToInt32(sArgs[6]), 0, ref oResultBE);
                                if (result.Count > 0)
                                {
                                    Imprimir.Instance.Imprimir_Comanda(result, oParameterAmbrosiaDto, oConfigVentasDto, oConfigAlmacenDto);
                                }
                            }
                        break;

                        // Reads its printer fields at 4 and 5 like a comanda; only a positive id
                        // in field 1 prints, anything else skips silently.
                        case 2:
                            ParameterAmbrosiaDto oParameterAmbrosiaDtoPreCuenta = new ParameterAmbrosiaDto {
                                Id_TipoImpresora = Convert.ToInt32(sArgs[4]),
                                NameImpresora = sArgs[5]
                            };

                            int idPreCuenta = Convert.ToInt32(sArgs[1]);
                            if (idPreCuenta > 0)
                            {
                                Imprimir.Instance.Imprimir_PreCuenta(oEmpresaSelected_View, idPreCuenta, oParameterAmbrosiaDtoPreCuenta, oConfigVentasDto, oConfigAlmacenDto);
                            }
                            break;

                        case 3:
                            // A ticket reads no printer fields, so a link with just fields 0 to 3
                            // is enough here.
                            int idventa = Convert.ToInt32(sArgs[1]);
                            if (idventa > 0)
                            {
                                Imprimir.Instance.Imprimir_Venta(idventa, oEmpresaSelected_View, oConfigVentasDto, oConfigAlmacenDto);
                            }
                            break;

                        // A cierre reads fields up to 11, so a shorter link throws
                        // IndexOutOfRangeException. Its printer type and name sit at 10 and 11,
                        // not 4 and 5, and the date in field 6 is passed on as a raw string.
                        case 4:
                            int consulta = Convert.ToInt32(sArgs[1]);
                            int idTurno = Convert.ToInt32(sArgs[4]);
                            int idTerminal = Convert.ToInt32(sArgs[5]);
                            string fecha = sArgs[6];
                            int idVendedor = Convert.ToInt32(sArgs[7]);
                            string serieDocumento = sArgs[8];
                            string codTurno = sArgs[9];
                            ParameterAmbrosiaDto oParameterAmbrosiaDtoCierre = new ParameterAmbrosiaDto {
                                Id_TipoImpresora = Convert.ToInt32(sArgs[10]),
                                NameImpresora = sArgs[11]
                            };
                            Imprimir.Instance.Imprimir_CierreTurno(consulta, idTurno, idTerminal, fecha, idVendedor, serieDocumento, codTurno, oEmpresaSelected_View, oConfigVentasDto, oConfigAlmacenDto, oParameterAmbrosiaDtoCierre);
                            break;
                    }
                }
            }
        }
    
        /// <summary>
        /// Decodes the Base64 text to UTF-8.
        /// </summary>
        private static string DecodificarBase64(string texto)
        {
            try
            {
                // Bad characters or a bad length make FromBase64String throw a FormatException,
                // which the catch below handles.
                byte[] base64EncodedBytes = Convert.FromBase64String(texto);
                // Invalid UTF-8 bytes do not throw here; GetString replaces them with replacement
                // characters.
                return Encoding.UTF8.GetString(base64EncodedBytes);
            }
            catch (Exception ex)
            {
                // On bad Base64 the error is shown and an empty string returned, so the split
                // gives a single field and Main ends.
                MessageBox.Show(ex.Message+"\n"+ex.StackTrace);
                return "";
            }
        }
    }
}

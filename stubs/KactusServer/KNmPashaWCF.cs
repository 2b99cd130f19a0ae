// Plain stand-in of the Kactus application server: its answers come from the input, with no database
// and no user store behind it (sign-in is a stand-in), and it prints each call it takes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using KNmPashaBD.ServiceReference;

namespace KactusServer
{
    /// <summary>
    /// Data, command and params that a MIDAS provider keeps
    /// </summary>
    class Provider
    {
        public object Data;
        public string CommandText;
        public object Params;
    }

    /// <summary>
    /// Serves IKNmPashaWCF; one instance for each session, so a login holds for its session
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class KNmPashaWCF : IKNmPashaWCF
    {
        //Kept in memory for every session, as a database would
        static Dictionary<string, Provider> g_providers = new Dictionary<string, Provider>();
        static List<object[]> g_rmt = new List<object[]>();
        object g_user;
        object g_empresa;

        private static void Log(string operation, params object[] args)
        {
            Console.WriteLine(operation + "(" + string.Join(", ", args.Select(Text)) + ")");
        }
        private static string Text(object value)
        {
            if (value is byte[])
                return "byte[" + ((byte[])value).Length + "]";
            if (value is object[])
                return "[" + string.Join(", ", ((object[])value).Select(Text)) + "]";
            return value == null ? "null" : value.ToString();
        }
        private static Provider GetProvider(string ProviderName)
        {
            Provider provider;
            lock (g_providers)
            {
                if (!g_providers.TryGetValue(ProviderName, out provider))
                {
                    provider = new Provider();
                    g_providers[ProviderName] = provider;
                }
            }
            return provider;
        }
        private static Provider FindProvider(string ProviderName)
        {
            Provider provider;
            lock (g_providers)
            {
                g_providers.TryGetValue(ProviderName, out provider);
            }
            return provider ?? new Provider();
        }

        #region Appserver Metodos

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Log("AS_ApplyUpdates", ProviderName, Delta, MaxErrors, OwnerData);
            GetProvider(ProviderName).Data = Delta;
            ErrorCount = 0;
            return null;
        }
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Log("AS_GetRecords", ProviderName, Count, Options, CommandText, Params, OwnerData);
            object data = FindProvider(ProviderName).Data;
            RecsOut = data == null ? 0 : 1;
            return data;
        }
        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Log("AS_DataRequest", ProviderName, Data);
            return ProviderName + ": " + string.Join(", ", Data.Select(Text));
        }
        public object AS_GetProviderNames()
        {
            Log("AS_GetProviderNames");
            lock (g_providers)
            {
                return string.Join(",", g_providers.Keys);
            }
        }
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Log("AS_GetParams", ProviderName, OwnerData);
            return FindProvider(ProviderName).Params;
        }
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Log("AS_RowRequest", ProviderName, Row, RequestType, OwnerData);
            return Row;
        }
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Log("AS_Execute", ProviderName, CommandText, Params, OwnerData);
            Provider provider = GetProvider(ProviderName);
            provider.CommandText = CommandText;
            provider.Params = Params;
        }
        #endregion


        #region "Kactus metodos"

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Log("ProgramLogin", pDataIN);
            if (string.IsNullOrEmpty(pDataIN[0] as string) || string.IsNullOrEmpty(pDataIN[1] as string))
            {
                pDataOUT = null;
                pStError = "Usuario o clave vacíos";
                return 1;
            }
            g_user = pDataIN[0];
            //User Code, Program Name, Program Caption, Rol
            pDataOUT = new object[] { g_user, pDataIN[2], "Kactus - " + pDataIN[2], "ROL_" + g_user };
            pStError = "";
            return 0;
        }
        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Log("Generic", pDataIN);
            string code = pDataIN[0] as string;
            if (code != "PS_BuscarFechaServidor|")
            {
                throw new FaultException("Código de función desconocido: '" + code + "'");
            }
            DateTime now = DateTime.Now;
            pDataOUT = new object[] { now.Year, now.Month, now.Day, now.Hour, now.Minute };
            return 0;
        }
        public DateTime BuscarFechaServidor()
        {
            Log("BuscarFechaServidor");
            return DateTime.Now;
        }
        public void ActualizarSalidas(string pStCodProg)
        {
            Log("ActualizarSalidas", pStCodProg);
        }
        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Log("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua);
            //Program path from the program code, then the params, user type and user code
            pDataOUT = new object[] { @"C:\Kactus\" + pArrPrograma[0] + ".exe", pStParams, pStTipUsua, pStCodUsua };
        }
        public int GenerarRMT(object[] pDataIN)
        {
            Log("GenerarRMT", pDataIN);
            //User, user type, bank code, branch code, type, customer, value, code and date
            if (pDataIN.Length < 9)
            {
                return 1;
            }
            lock (g_rmt)
            {
                g_rmt.Add(pDataIN);
            }
            return 0;
        }
        public void AsignaEmpresa(object[] pDataIN)
        {
            Log("AsignaEmpresa", pDataIN);
            g_empresa = pDataIN[0];
        }
        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Log("EjecutarSQL", pDataIN);
            if (string.IsNullOrEmpty(pDataIN[0] as string))
            {
                pDataOUT = null;
                pStError = "Sentencia SQL vacía";
                return 1;
            }
            //No database behind the stand-in: names the database, the statement, the user and the company
            pDataOUT = new object[] { pDataIN[1], pDataIN[0], g_user, g_empresa };
            pStError = "";
            return 0;
        }
        #endregion
    }
}

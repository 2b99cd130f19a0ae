/*
 * Runs each test against a KactusServer host opened on a loopback port chosen for that instance,
 * with a KNmPasha client pointed at it and already signed in as ADMIN for program NMPASHA. xUnit
 * builds a new class instance for every test, so each test gets its own port, host, client and
 * server session. Only the server's static provider and RMT stores outlive one test. The
 * assertions check what the client hands back once the server's answers cross the WCF channel:
 * return codes, out arrays, null and DBNull, and faults raised as COMException.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text;
using Xunit;

namespace KNmPashaBD.Tests
{
    /// <summary>
    /// Calls KNmPasha as a COM caller does, against the stand-in server hosted on a loopback port
    /// </summary>
    public class KNmPashaTests : IDisposable
    {
        string g_port = FreePort();
        ServiceHost g_host;
        KNmPasha g_pasha = new KNmPasha();

        public KNmPashaTests()
        {
            // The host must be listening before Set_Appserver and the login; ADMIN becomes the
            // session's user, which EjecutarSQL later reports at index 2.
            g_host = KactusServer.Program.Open(g_port);
            g_pasha.Set_Appserver("127.0.0.1", g_port);
            object dataOut;
            string error;
            Assert.Equal(0, g_pasha.ProgramLogin(new object[] { "ADMIN", "clave", "NMPASHA" }, out dataOut, out error));
        }
        public void Dispose()
        {
            // The client is disposed while the host still runs, and the host is then aborted, so
            // teardown does not wait for open sessions to close.
            g_pasha.Dispose();
            g_host.Abort();
        }
        private static string FreePort()
        {
            // Port 0 lets the operating system pick a free loopback port; the listener is stopped
            // at once so the number can be handed to the host.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port.ToString();
        }
        private object[] EjecutarSQL(string sql)
        {
            object dataOut;
            string error;
            // The server builds the answer as database, statement, session user, then company, at
            // indexes 0 to 3.
            Assert.Equal(0, g_pasha.EjecutarSQL(new object[] { sql, "KACTUS" }, out dataOut, out error));
            return (object[])dataOut;
        }

        [Fact]
        public void ProgramLoginAnswersTheUserOrTheError()
        {
            object dataOut;
            string error;
            Assert.Equal(0, g_pasha.ProgramLogin(new object[] { "JPEREZ", "clave", "NMLIQUI" }, out dataOut, out error));
            // The server builds the caption as 'Kactus - ' plus the program, and the role as
            // 'ROL_' plus the user.
            Assert.Equal(new object[] { "JPEREZ", "NMLIQUI", "Kactus - NMLIQUI", "ROL_JPEREZ" }, (object[])dataOut);
            // An empty password fails the server's check, which returns 1 with the message below.
            Assert.Equal(1, g_pasha.ProgramLogin(new object[] { "JPEREZ", "", "NMLIQUI" }, out dataOut, out error));
            Assert.Equal("Usuario o clave vacíos", error);
            g_host.Abort();
            // With the host aborted, the failed connection is expected as return code 1, not as an
            // exception.
            Assert.Equal(1, g_pasha.ProgramLogin(new object[] { "JPEREZ", "clave", "NMLIQUI" }, out dataOut, out error));
        }

        [Fact]
        public void ServerDateAndGeneric()
        {
            DateTime fecha = g_pasha.BuscarFechaServidor();
            // Server and test read the same machine clock over loopback, so the server time must
            // fall within the last minute.
            Assert.InRange(fecha, DateTime.Now.AddMinutes(-1), DateTime.Now);
            object dataOut;
            Assert.Equal(0, g_pasha.Generic(new object[] { "PS_BuscarFechaServidor|" }, out dataOut));
            object[] d = (object[])dataOut;
            // Generic answers year, month, day, hour and minute; only the date part is compared.
            Assert.Equal(new DateTime(fecha.Year, fecha.Month, fecha.Day), new DateTime((int)d[0], (int)d[1], (int)d[2]));
        }

        [Fact]
        public void AsignaEmpresaAndActualizarSalidas()
        {
            // AsignaEmpresa sets the company for this session only, and EjecutarSQL then reports
            // it at index 3; ActualizarSalidas only logs on this server.
            g_pasha.AsignaEmpresa(new object[] { "PRY01" });
            g_pasha.ActualizarSalidas("NMPASHA");
            Assert.Equal("PRY01", EjecutarSQL("SELECT 1")[3]);
        }

        [Fact]
        public void BuscarPathProgramaArreglo()
        {
            object dataOut;
            g_pasha.BuscarPathProgramaArreglo(new object[] { "NMLIQUI" }, "/P", "A", "ADMIN", out dataOut);
            // The server builds the path from the first element, then returns the params, user
            // type and user code as given.
            Assert.Equal(new object[] { @"C:\Kactus\NMLIQUI.exe", "/P", "A", "ADMIN" }, (object[])dataOut);
        }

        [Fact]
        public void GenerarRMTNeedsNineFields()
        {
            // Nine fields pass the server's length check and are stored; two fall short and give
            // 1.
            Assert.Equal(0, g_pasha.GenerarRMT(new object[] { "ADMIN", "A", "01", "001", "E", "CLI1", 1500.5, "R1", DateTime.Today }));
            Assert.Equal(1, g_pasha.GenerarRMT(new object[] { "ADMIN", "A" }));
        }

        [Fact]
        public void EjecutarSQLAnswersTheStatementOrTheError()
        {
            // The company is null because this session never called AsignaEmpresa.
            Assert.Equal(new object[] { "KACTUS", "SELECT * FROM GN_USUAR", "ADMIN", null }, EjecutarSQL("SELECT * FROM GN_USUAR"));
            object dataOut;
            string error;
            Assert.Equal(1, g_pasha.EjecutarSQL(new object[] { "", "KACTUS" }, out dataOut, out error));
            Assert.Equal("Sentencia SQL vacía", error);
        }

        [Fact]
        public void ApplyUpdatesThenGetRecords()
        {
            int errorCount, recsOut;
            object ownerData = "", parameters = "";
            byte[] packet = Encoding.UTF8.GetBytes("dspApply");
            // The server's AS_ApplyUpdates stores the packet as the provider's data and returns
            // null; the test expects that null to reach the caller as DBNull.Value, and the same
            // bytes to come back from AS_GetRecords.
            Assert.Equal(DBNull.Value, g_pasha.AS_ApplyUpdates("dspApply", packet, -1, out errorCount, ref ownerData));
            Assert.Equal(0, errorCount);
            Assert.Equal(packet, g_pasha.AS_GetRecords("dspApply", -1, out recsOut, 0, "SELECT 1", ref parameters, ref ownerData));
        }

        [Fact]
        public void GetProviderNamesListsTheStoredProviders()
        {
            int errorCount;
            object ownerData = "";
            g_pasha.AS_ApplyUpdates("dspNames", new byte[] { 1 }, -1, out errorCount, ref ownerData);
            // The provider store is static and shared across tests, so the comma-separated list is
            // searched rather than compared.
            Assert.Contains("dspNames", ((string)g_pasha.AS_GetProviderNames()).Split(','));
        }

        [Fact]
        public void ExecuteThenGetParams()
        {
            object parameters = "ADMIN", ownerData = "";
            // AS_Execute stores the params on the provider, and AS_GetParams returns them
            // unchanged.
            g_pasha.AS_Execute("dspExecute", "DELETE FROM GN_USUAR WHERE COD_USUA = :COD", ref parameters, ref ownerData);
            Assert.Equal("ADMIN", g_pasha.AS_GetParams("dspExecute", ref ownerData));
        }

        [Fact]
        public void DataRequestAndRowRequest()
        {
            object ownerData = "";
            // AS_DataRequest joins the provider name and each element as text; AS_RowRequest
            // returns the row it is given.
            Assert.Equal("dspRow: A, 1", g_pasha.AS_DataRequest("dspRow", new object[] { "A", 1 }));
            Assert.Equal(new byte[] { 7, 8 }, g_pasha.AS_RowRequest("dspRow", new byte[] { 7, 8 }, 1, ref ownerData));
        }

        [Fact]
        public void ServerFaultReachesTheCallerAsComException()
        {
            object dataOut;
            // The server throws a FaultException quoting the unknown code, and the assertion needs
            // that text in the COMException's message.
            COMException e = Assert.Throws<COMException>(() => g_pasha.Generic(new object[] { "PS_Nada|" }, out dataOut));
            Assert.Contains("'PS_Nada|'", e.Message);
        }

        [Fact]
        public void DBNullArgumentsAreSentAsTheContractCarries()
        {
            object dataOut;
            // The quoted empty code means the array the server received held no string code as its
            // first element.
            COMException e = Assert.Throws<COMException>(() => g_pasha.Generic(DBNull.Value, out dataOut));
            Assert.Contains("''", e.Message);
            // Nothing follows the colon, so the array the server received joins to an empty
            // string.
            Assert.Equal("dspNull: ", g_pasha.AS_DataRequest("dspNull", DBNull.Value));
            int recsOut;
            object parameters = DBNull.Value, ownerData = "";
            // dspNull was never stored, so the server's empty provider has null data, and the test
            // expects that null back rather than DBNull.Value.
            Assert.Null(g_pasha.AS_GetRecords("dspNull", -1, out recsOut, 0, null, ref parameters, ref ownerData));
        }

        [Fact]
        public void DroppedSessionConnectsAndLogsInAgain()
        {
            // Aborting drops the session and its login. A new host on the same port gives a new
            // session with no user until ProgramLogin runs, so ADMIN at index 2 shows the client
            // connected and logged in again with the constructor's credentials.
            g_host.Abort();
            g_host = KactusServer.Program.Open(g_port);
            Assert.Equal("ADMIN", EjecutarSQL("SELECT 1")[2]);
        }
    }
}

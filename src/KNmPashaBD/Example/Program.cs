/*
 * Runs one pass through the client from the command line: it points KNmPasha at ADDRESS and PORT
 * and signs in with USER, PASSWORD and PROGRAM. It prints the login answer, the server date and
 * the answer to a query on the user. It then sends a byte packet under provider 'dsp' plus
 * PROGRAM, reads that provider's records back and prints them as UTF-8 text.
 */
using System;
using System.Text;
using KNmPashaBD;

namespace Example
{
    /// <summary>
    /// Does what a Delphi MIDAS client does through COM: Example.exe ADDRESS PORT USER PASSWORD PROGRAM
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            KNmPasha pasha = new KNmPasha();
            pasha.Set_Appserver(args[0], args[1]);
            object dataOut;
            string error;
            // A result of 1 means the login failed; error holds the reason, and the process exits
            // with code 1.
            if (pasha.ProgramLogin(new object[] { args[2], args[3], args[4] }, out dataOut, out error) == 1)
            {
                Console.WriteLine("ProgramLogin: " + error);
                return 1;
            }
            Console.WriteLine("ProgramLogin: " + string.Join(", ", (object[])dataOut));
            Console.WriteLine("BuscarFechaServidor: " + pasha.BuscarFechaServidor());

            pasha.EjecutarSQL(new object[] { "SELECT * FROM GN_USUAR WHERE COD_USUA = '" + args[2] + "'", "KACTUS" }, out dataOut, out error);
            Console.WriteLine("EjecutarSQL: " + string.Join(", ", (object[])dataOut));

            //MIDAS data packets are byte arrays
            int errorCount, recsOut;
            object ownerData = "", parameters = DBNull.Value;
            pasha.AS_ApplyUpdates("dsp" + args[4], Encoding.UTF8.GetBytes("usuario " + args[2]), -1, out errorCount, ref ownerData);
            byte[] data = (byte[])pasha.AS_GetRecords("dsp" + args[4], -1, out recsOut, 0, "", ref parameters, ref ownerData);
            Console.WriteLine("AS_GetRecords: " + Encoding.UTF8.GetString(data));

            pasha.Dispose();
            return 0;
        }
    }
}

using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Net;//wcf

namespace KNmPashaBD
{
    /// <summary>
    /// bd interface 
    /// </summary>
    [ComVisible(true), Guid("9B9FA6EE-471C-4B80-AED6-4AE6AC001937")]
    public interface IKNmPasha
    {
        /// <summary>
        /// Member order fixes the COM vtable layout seen by early-bound clients. Adding or
        /// reordering members here, or changing the Guid, breaks those clients.
        /// </summary>
        void Set_Appserver(string address, string port);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
    /// <summary>
    /// Class to provide bd opertations
    /// </summary>
    [ComVisible(true), Guid("DD9A588A-F8F0-440D-8F87-8591CBDB9651"), ClassInterface(ClassInterfaceType.AutoDual), ProgId("KNmPashaBD.KNmPasha")]
    public class KNmPasha : IDisposable, IKNmPasha, Midas.IAppServer
    {
        //WCF
        KNmPashaBD.ServiceReference.IKNmPashaWCF com;
        /// <summary>
        /// Last login input, replayed by InicializaServer after a reconnect.
        /// </summary>
        private Object g_data_in;
        private Object g_data_out;
        private string g_Txterror;
        string g_address;
        string g_port;
        /// <summary>
        /// Appended to the exception type name when a timeout or transport failure is not retried,
        /// and shown to the COM user.
        /// </summary>
        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        #region "Constructors"

        /// <summary>
        /// COM creation needs this public parameterless constructor. No channel exists yet, so
        /// Set_Appserver must run before any other member; otherwise calls fail on a null com.
        /// </summary>
        public KNmPasha()
        {
            
        }
        /// <summary>
        /// Rebuilds the channel from the address and port last given to Set_Appserver, then replays
        /// the last ProgramLogin input. Both must have run earlier; otherwise the reconnect uses
        /// null address, port and login data.
        /// </summary>
        private void InicializaServer()
        {            
            //WCF
            Set_Appserver(g_address, g_port);
            // ProgramLogin returns 1 on transport failures instead of throwing. This check
            // therefore covers a server result of 1 as well as a server that is still unreachable.
            // Either way the caller gets the error text as a COMException.
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new COMException(g_Txterror);                
            }
        }
        /// <summary>
        /// To establish cnnection withe the server.
        /// </summary>
        /// <param name="address">Specifies the server's IP adrress</param>
        /// <param name="port">Specifies the server's port</param>
        public void Set_Appserver(string address, string port)
        {
            // Kept so InicializaServer can rebuild the channel after a transport failure.
            g_address = address;
            g_port = port;
            //WCF
            com = new KactusDiscovery.ServiceWrapper< ServiceReference.IKNmPashaWCF>(address, port).Channel;
        }

        //WCF
        private void OnChannelFaulted(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Closes any existing resources to avoid memory leaking.
        /// </summary>
        public void Dispose()
        {
            // Close on a faulted WCF channel throws, so a faulted channel is aborted instead. If
            // Set_Appserver was never called, com is null and nothing is released.
            IClientChannel channel = com as IClientChannel;
            if (channel != null)
            {
                if (channel.State == CommunicationState.Faulted)
                {
                    channel.Abort();
                }
                else
                {
                    channel.Close();
                }
            }
        }
        #endregion


        #region Appserver Metodos

        /// <summary>
        /// Applies data changes to a provider
        /// </summary>
        /// <param name="ProviderName"> Specifies the name of the provider. </param>
        /// <param name="Delta"> Updated dataset to be applied to the provider. </param>
        /// <param name="MaxErrors"> Specifies the maximum number of errors before aborting the update operation. </param>
        /// <param name="ErrorCount"> Returns the number of errors that occurred during the update operation. </param>
        /// <param name="OwnerData"> Specifies any additional data used by the provider on the server to process the call. </param>
        /// <returns> Returns all changes that could not be applied to the data source. This is a success/failure indicator. The ErrorCount indicates the number of rows that could not be applied. </returns>
        public Object AS_ApplyUpdates(string ProviderName, Object Delta, int MaxErrors, out int ErrorCount, ref Object OwnerData)
        {
            // FaultException derives from CommunicationException, so its clause must stay ahead of
            // the CommunicationException clause. If it moved below, a server fault would trigger a
            // reconnect and resend instead of coming back as a COMException.
            try
            {
                object data = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                // A null reply is returned as DBNull.Value, which COM receives as a null variant
                // rather than an empty one.
                if (data == null)
                {
                    return DBNull.Value;
                }
                return data;
            }
	        catch (FaultException e)	
	        {
                throw new COMException(e.Message);
	        }
            catch (CommunicationException e)
            {
                // After a transport failure the channel is rebuilt and logged in again, then the
                // call is sent once more. An exception from this second attempt is not caught by
                // the later clauses and reaches the COM caller unconverted. A failed re-login
                // inside InicializaServer, by contrast, arrives as a COMException.
                InicializaServer();
                object data = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (data == null)
                {
                    return DBNull.Value;
                }
                return data;
            }
            catch (TimeoutException e)
            {
                InicializaServer();
                object data = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (data == null)
                {
                    return DBNull.Value;
                }
                return data;
            }
	        catch (Exception e)	
	        {
                // The type name and message are joined with no separator. The methods from
                // BuscarFechaServidor onward insert two spaces instead.
                throw new COMException(e.GetType().FullName + e.Message);
	        }    
        }
        /// <summary>
        /// Returns rows from an SQL statement 
        /// </summary>
        /// <param name="ProviderName">Specifies the name of the provider</param>
        /// <param name="CommandText">
        /// Specifies an SQL statement or a stored procedure used by the provider 
        /// to create a cached dataset</param>
        /// <param name="Count"> 
        /// Specifies the number of records to return per execution. 
        /// A value of -1 indicates all records. 
        /// </param>
        /// <param name="Options">
        /// Specifies how the server should interpret the CommandText property.
        /// </param>
        /// <param name="Params">
        /// Contains one or more values of SQL statement parameters.
        /// </param>
        /// <param name="OwnerData"> 
        /// Specifies any additional data used by the provider on the server to process the call.
        /// </param>
        /// <param name="RecsOut"> 
        /// Returns the number of records averaged per execution in the resulting data set.
        /// </param>
        /// <returns>A dispatch interface for a cached dataset.</returns>
        public Object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref Object Params, ref Object OwnerData)
        {
            // A null CommandText is sent as an empty string.
            if(CommandText == null)
                CommandText = "";
            if(Params is DBNull)
                Params = "";

            //WCF doesn't support Object[] unless its a child
            object[] o_data;
            if (Params is object[] && !(Params is DBNull))
            {
                o_data = (object[])Params;
            }
            else 
            {
                // The contract takes object[], so a single value is wrapped in a one-element
                // array. Example: Params = 5 is sent as { 5 }, and a DBNull Params, already turned
                // into "", is sent as { "" }.
                o_data = new object[1];
                o_data[0] = Params;
            }
            try 
            {
                object data = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref o_data,
                    ref OwnerData);
                // The caller's Params always comes back as an empty string. Values the server
                // writes back into o_data are dropped.
                Params = "";
                return data;
            }
            catch (FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                InicializaServer();
                object data = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref o_data,
                    ref OwnerData);
                Params = "";
                return data;
            }
            catch (TimeoutException e)
            {
                InicializaServer();
                object data = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref o_data,
                    ref OwnerData);
                Params = "";
                return data;
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
        /// <summary>
        /// Obtains from the database a provider with a specified data.
        /// </summary>
        /// <param name="ProviderName">Specifies the name of the provider. </param>
        /// <param name="Data"> Specifies the data sent and returned by the middle tier application server. </param>
        /// <returns>Data retrieved.</returns>
        public Object AS_DataRequest(string ProviderName, Object Data)
        {
            //WCF doesn't support Object[] unless its a child
            object[] o_data;
            
            // Data is cast outside the try block. Any value other than DBNull or an object[]
            // therefore reaches the caller as InvalidCastException, not a COMException. DBNull is
            // sent as { "" }, and a null Data is sent as a null array.
            if(!(Data is DBNull))
                o_data = (object[])Data;
            else               
            {
                o_data = new object[1];
                o_data[0] = "";
            }
            try
            {
                return com.AS_DataRequest(ProviderName, o_data);
            }
            catch (FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                // Only transport failures reconnect and resend here; the same holds for
                // AS_GetProviderNames, AS_GetParams and AS_RowRequest.
                InicializaServer();
                return com.AS_DataRequest(ProviderName, o_data);
            }
            catch (TimeoutException e)
            {
                // Unlike AS_ApplyUpdates and AS_GetRecords, a timeout here is not retried. The
                // caller gets the exception type name followed by the inactivity text.
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
        /// <summary>
        /// Returns a string list of the available providers
        /// </summary>
        /// <returns>A string list of providers</returns>
        public Object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
        /// <summary>
        /// Returns the parameter values returned by SQL statements for stored procedures
        /// </summary>
        /// <param name="ProviderName">Specifies the name of the provider</param>
        /// <param name="OwnerData">Specifies any additional data used by the provider on the server to process the call.</param>
        /// <returns>Dispatch interface for a dataset</returns>
        public Object AS_GetParams(string ProviderName, ref Object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
        /// <summary>
        /// Transmits a row request to the server
        /// </summary>
        /// <param name="ProviderName">Specifies the name of the provider</param>
        /// <param name="Row">Specifies the row to send to the provider</param>
        /// <param name="RequestType">Indicates whether the row is sent to insert, delete, or set a new current row</param>
        /// <param name="OwnerData">Specifies any additional data used by the provider on the server to process the call.</param>
        /// <returns>OwnerData to be sent or returned from a client to an application server</returns>
        public Object AS_RowRequest(string ProviderName, Object Row, int RequestType, ref Object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
        /// <summary>
        /// Executes a provider command
        /// </summary>
        /// <param name="ProviderName">Specifies the name of the provider</param>
        /// <param name="CommandText">Specifies an SQL statement or a stored procedure used by the provider to create a cached dataset.</param>
        /// <param name="Params">Contains one or more values of SQL statement parameters.</param>
        /// <param name="OwnerData">Specifies any additional data used by the provider on the server to process the call.</param>
        public void AS_Execute(string ProviderName, string CommandText, ref Object Params, ref Object OwnerData)
        {
                try
                {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                // AS_Execute never retries. Transport failures pass on their own message, and
                // timeouts pass the inactivity text.
                throw new COMException(e.Message);
            }
            catch (TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
        #endregion


        #region "Kactus metodos"
        
        /// <summary>
        /// To log in a program given a user code, password and program code
        /// </summary>
        /// <param name="p_data_in">UserCode, Password and ProgramCode</param>
        /// <param name="p_data_out">User Code, Program Name, Program Caption, Rol</param>
        /// <param name="p_txtError">Error message</param>
        /// <returns>User Code</returns>
        public int ProgramLogin(Object p_data_in, out Object p_data_out, out string p_txtError)
        {
            try
            {
                // Stored before the call, even if the login then fails, so InicializaServer can
                // replay exactly this input after a reconnect.
                g_data_in = p_data_in;
                // The input must be an object[]. Any other type raises InvalidCastException, which
                // the last clause turns into a COMException.
                object[] entrada = (object[])p_data_in;

                object[] salida;
                int s = com.ProgramLogin(entrada, out salida, out p_txtError);
                p_data_out = salida;
                return s;
            }
            catch (FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                // Transport failures return 1 with the exception text rather than throwing, and
                // InicializaServer relies on that. p_data_out is then a boxed 0, not an array.
                p_data_out = 0;
                p_txtError = e.Message;
                return 1;
            }
            catch (TimeoutException e)
            {
                p_data_out = 0;
                p_txtError = e.Message;
                return 1;
            }
            catch (Exception e)
            {
                throw new COMException(e.Message);
            }
        }

        /// <summary>
        /// Generic method to ask to the server some values. The Server sends a function code to
        /// know which action he has to do. 
        /// </summary>
        /// <param name="pDataIN">Function Code with all the values Params. For example:
        /// "PS_BuscarFechaServidor|" for buscar fecha actual. 
        /// </param>
        /// <param name="pDataOUT">Depends on the action asked.
        /// For example , for BuscarFechaServidor returns -> int Anio, int Mes, int Dia, 
        /// int Horas, int Minutos</param>
        public int Generic(Object pDataIN, out Object pDataOUT)
        {
            object[] d_in;

            // A DBNull request is sent as { "" }. Any other value must be an object[], and because
            // the cast sits outside the try block, a wrong type escapes as InvalidCastException.
            if(pDataIN is DBNull)
            {
                d_in = new object[1];
                d_in[0] = "";
            }
            else
                d_in = (object[])pDataIN;

            try
            {
                object[] d_out;
                int s = com.Generic(d_in, out d_out);
                
                pDataOUT = d_out;
                return s;
            }
            catch (FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                // In this region only EjecutarSQL reconnects. Elsewhere, transport failures and
                // timeouts both end the call with the inactivity message.
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
        /// <summary>
        /// To obtain the server's date and time
        /// </summary>
        /// <returns>Current date and time</returns>
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  "  + Message);
            }
            catch (TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  "  + e.Message);
            }
        }

        /// <summary>
        /// To update a programs output arguments.
        /// </summary>
        /// <param name="pStCodProg">Program code</param>
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  "  + Message);
            }
            catch (TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  "  + e.Message);
            }
        }

        /// <summary>
        /// To obtain a program path
        /// </summary>
        /// <param name="pArrPrograma">Program arguments</param>
        /// <param name="pStParams">Additional params</param>
        /// <param name="pStTipUsua">User type</param>
        /// <param name="pStCodUsua">User code</param>
        /// <param name="pDataOUT">Arguments</param>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] d = (object[])pArrPrograma;
                object[] dOut;
                com.BuscarPathProgramaArreglo(d, pStParams, pStTipUsua, pStCodUsua, out dOut);
                pDataOUT = dOut;
            }
            catch (FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  "  + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  "  + e.Message);
            }
        }

        /// <summary>
        /// To create cash-out and cash-in entries on Restaurante module of cash desk.
        /// </summary>
        /// <param name="pDataIN">User, user type, bank code, branch code, type, customer, value, code and date</param>
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] d_in = (object[])pDataIN;
                return com.GenerarRMT(d_in);
            }
            catch (FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  "  + Message);
            }
            catch (TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  "  + e.Message);
            }
        }

        /// <summary>
        /// To change subsidiary and enterprise given a project code
        /// </summary>
        /// <param name="pDataIN">Project</param>
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] d_in = (object[])pDataIN;
                com.AsignaEmpresa(d_in);
            }
            catch (FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  "  + e.Message);
            }
        }

        /// <summary>
        /// To execute SQL.
        /// </summary>
        /// <param name="pDataIN">SQL sentence and BD name</param>
        /// <param name="pDataOUT">Managed object</param>
        /// <param name="pStError">Error</param>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] d_in = (object[])pDataIN;
                object[] d_out;

                int retorno = com.EjecutarSQL(d_in, out d_out, out pStError);

                pDataOUT = d_out;
                return retorno;
            }
	        catch (FaultException e)
	        {
                throw new COMException(e.Message);
	        }
            catch (CommunicationException e)
            {
                // The d_in and d_out declared in the try block are out of scope here, so the input
                // is cast again before the retry. A second failure is not caught by the later
                // clauses.
                InicializaServer();
                object[] d_in = (object[])pDataIN;
                object[] d_out;

                int retorno = com.EjecutarSQL(d_in, out d_out, out pStError);

                pDataOUT = d_out;
                return retorno;
            }
            catch (TimeoutException e)
            {
                InicializaServer();
                object[] d_in = (object[])pDataIN;
                object[] d_out;

                int retorno = com.EjecutarSQL(d_in, out d_out, out pStError);

                pDataOUT = d_out;
                return retorno;
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        #endregion
    }
}

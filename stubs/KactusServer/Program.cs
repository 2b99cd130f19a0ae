// Plain stand-in of the Kactus application server: hosts KNmPashaWCF on net.tcp://127.0.0.1:PORT/IKNmPashaWCF.
using System;
using System.ServiceModel;
using System.Threading;
using KNmPashaBD.ServiceReference;

namespace KactusServer
{
    /// <summary>
    /// KactusServer.exe PORT
    /// </summary>
    public class Program
    {
        static void Main(string[] args)
        {
            Open(args[0]);
            Console.WriteLine("KactusServer en net.tcp://127.0.0.1:" + args[0] + "/" + typeof(IKNmPashaWCF).Name);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Opens the service on the loopback address, at the path that KactusDiscovery.ServiceWrapper uses
        /// </summary>
        /// <param name="port">Specifies the server's port</param>
        public static ServiceHost Open(string port)
        {
            ServiceHost host = new ServiceHost(typeof(KNmPashaWCF));
            host.AddServiceEndpoint(typeof(IKNmPashaWCF), new NetTcpBinding(SecurityMode.Transport),
                "net.tcp://127.0.0.1:" + port + "/" + typeof(IKNmPashaWCF).Name);
            host.Open();
            return host;
        }
    }
}

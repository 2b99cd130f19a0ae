using System;
using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Builds the WCF channel to a Kactus application server's contract
    /// </summary>
    /// <typeparam name="T">Service contract, served at net.tcp://ADDRESS:PORT/T</typeparam>
    public class ServiceWrapper<T>
    {
        /// <summary>
        /// Session channel to the server
        /// </summary>
        public T Channel { get; private set; }

        /// <param name="address">Specifies the server's IP address</param>
        /// <param name="port">Specifies the server's port</param>
        public ServiceWrapper(string address, string port)
        {
            //net.tcp gives the transport session that the contract requires
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.Transport);
            EndpointAddress endpoint = new EndpointAddress("net.tcp://" + address + ":" + port + "/" + typeof(T).Name);
            Channel = new ChannelFactory<T>(binding, endpoint).CreateChannel();
        }
    }
}

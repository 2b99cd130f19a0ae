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

        /// <param name="valueA">Specifies the server's IP adrress</param>
        /// <param name="valueB">Specifies the server's port</param>
        public ServiceWrapper(string valueA, string valueB)
        {
            //net.tcp gives the transport session that the contract requires
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.Transport);
            EndpointAddress address = new EndpointAddress("net.tcp://" + valueA + ":" + valueB + "/" + typeof(T).Name);
            Channel = new ChannelFactory<T>(binding, address).CreateChannel();
        }
    }
}

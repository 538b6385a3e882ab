using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ZalmeRix.Control;
using ZalmeRix.Model.Client;
using ZSDKServer;

namespace ZSDK.Tests
{
    /// <summary>
    /// The stand-in server on a free loopback port and a connector to it.
    /// </summary>
    public sealed class StandInFixture : IDisposable
    {
        public StandInFixture()
        {
            Address = "tcp://127.0.0.1:" + FreePort();
            Server = new StandInServer(Address);
            Connector = new ZSDKServerConnector(Address);
        }

        public string Address { get; }
        public StandInServer Server { get; }
        public ZSDKServerConnector Connector { get; }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Sends the command and waits until it has finished.
        /// </summary>
        public T Run<T>(T command) where T : ClientCommand
        {
            var finished = new ManualResetEventSlim();
            command.CommandFinishedHandler += (sender, status) => finished.Set();
            Connector.SendCommand(command);
            Assert.True(finished.Wait(TimeSpan.FromSeconds(10)), command.CommandName + " did not finish");
            return command;
        }

        public void Dispose()
        {
            Connector.Dispose();
            Server.Dispose();
        }
    }
}

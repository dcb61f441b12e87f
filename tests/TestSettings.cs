using System.Net;
using System.Net.Sockets;
using Xunit;

// Mono's WinForms keeps one connection to the display: forms made on several test threads at
// once dead-lock, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VALREREL.ZenneLor.Tests
{
    public static class TestSettings
    {
        /// <summary>
        /// A port of 127.0.0.1 that is free now, for a stand-in service started by a test.
        /// </summary>
        public static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }
    }
}

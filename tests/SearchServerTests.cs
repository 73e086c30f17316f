using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SeoSuitDLL;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts stubs/searchserver.py on a free port and points the .NET proxy setting at it.
    /// </summary>
    public class SearchServer : IDisposable
    {
        private readonly Process process;

        public SearchServer()
        {
            // Picks a free port first so the stub server and the proxy setting can agree on it
            // before either exists.
            int port = FreePort();
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
            process = Process.Start(new ProcessStartInfo("python3", string.Format("{0}/searchserver.py {1} {0}/ranks.txt", stubs, port)) { UseShellExecute = false });
            // Polls until the server accepts a TCP connection, every 100 ms. The exception filter
            // lets the 101st refused connection (after about 10 seconds) propagate and fail the
            // fixture instead of looping forever.
            for (int i = 0; ; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    break;
                }
                catch (SocketException) when (i < 100)
                {
                    Thread.Sleep(100);
                }
            }
            // This is set only after the server answers. Every WebRequest that uses the default
            // proxy, which includes the GooglePR and SougouPR lookups, then goes to the stub.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        /// <summary>
        /// Binding port 0 makes the OS choose an unused loopback port. The listener is stopped
        /// before returning, so the port is free for the caller to bind.
        /// </summary>
        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Without this the python3 process would outlive the test run. xUnit disposes the
            // fixture once, after the last test in the class.
            process.Kill();
        }
    }

    public class SearchServerTests : IClassFixture<SearchServer>
    {
        [Fact]
        public void OneServerGivesItsScore()
        {
            Assert.Equal(5, GooglePR.Value("421301", "www.example.com"));
            Assert.Equal(5, GooglePR.Value("421301", "http://www.example.com"));
            Assert.Equal(0, GooglePR.Value("421301", "nothing.example"));
        }

        [Fact]
        public void AllServersGiveTheHighestScore()
        {
            // With true the result is the highest score across servers, 7, not the 5 a single
            // lookup returns.
            Assert.Equal(7, GooglePR.Value("421301", "www.example.com", true));
        }

        [Fact]
        public void FailedLookups()
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // No one listens on a fresh FreePort port, so every request fails. A single lookup
            // reports this as -1, while the all-servers form gives 0. The finally block restores
            // the stub proxy for the class's other tests.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + SearchServer.FreePort());
            try
            {
                Assert.Equal(-1, GooglePR.Value("421301", "www.example.com"));
                Assert.Equal(0, GooglePR.Value("421301", "www.example.com", true));
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Fact]
        public void SogouGivesTheRating()
        {
            // An unknown domain gives an empty string here, not the "0" a refused access code
            // gives.
            Assert.Equal("42", SougouPR.Value("421301", "www.example.com"));
            Assert.Equal("", SougouPR.Value("421301", "nothing.example"));
        }
    }
}

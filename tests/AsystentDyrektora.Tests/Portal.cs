using PortalApi;
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;

namespace AsystentDyrektora.Tests
{
    /// <summary>
    /// The portal API stand-in, started in-process on a free loopback port with a test's data.
    /// </summary>
    sealed class Portal : IDisposable
    {
        private readonly WebApplication app;

        public string ApiUrl { get; }

        public Portal(PortalData data)
        {
            app = PortalApiHost.Create(data, "http://127.0.0.1:0");
            app.StartAsync().GetAwaiter().GetResult();
            ApiUrl = app.Urls.First() + "/";
        }

        public void Dispose()
        {
            app.StopAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// A date the given number of days from now, as the portal writes it.
        /// </summary>
        public static string Day(double days)
        {
            return DateTime.Now.AddDays(days).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A loopback address where nothing listens.
        /// </summary>
        public static string Closed()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return $"http://127.0.0.1:{port}/";
        }
    }
}

// Stand-in for the IP geolocation web service the device info asks for the country: a local HTTP server on
// 127.0.0.1 that answers in the service's JSON with this machine's region, or, with none set, as the service answers
// a loopback caller (a reserved range).
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace IpApi
{
    public static class CountryService
    {
        /// <summary>Starts the server on a free port and returns its address, for the code's country setting.</summary>
        public static string Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            return "http://127.0.0.1:" + port + "/json/";
        }

        private static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                RegionInfo region = RegionInfo.CurrentRegion;
                string json = region.TwoLetterISORegionName == "IV"
                    ? "{\"status\":\"fail\",\"message\":\"reserved range\",\"query\":\"127.0.0.1\"}"
                    : "{\"status\":\"success\",\"country\":\"" + region.EnglishName + "\",\"countryCode\":\""
                      + region.TwoLetterISORegionName + "\",\"query\":\"127.0.0.1\"}";
                byte[] body = Encoding.UTF8.GetBytes(json);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}

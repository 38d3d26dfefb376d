// Stand-in for the publisher's receipt verification server, which ReceiptVerifier puts each receipt to: a local HTTP
// server on 127.0.0.1 that reads each request (Base64 JSON: bundle id, product, order, transaction, receipt) and
// answers as the server answers an app it has no record of. It has a record of none, so it refuses every receipt.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace ReceiptServer
{
    public static class ReceiptService
    {
        /// <summary>Stand-in API: each request received, as "method app-key body" with the body decoded.</summary>
        public static readonly List<string> Requests = new List<string>();

        /// <summary>Starts the server on a free port and returns its address, for the code's endpoint setting.</summary>
        public static string Start()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            var server = new HttpListener();
            server.Prefixes.Add(address);
            server.Start();
            new Thread(() => Serve(server)) { IsBackground = true }.Start();
            return address + "verify";
        }

        private static void Serve(HttpListener server)
        {
            while (server.IsListening)
            {
                HttpListenerContext context = server.GetContext();
                string body = Encoding.UTF8.GetString(Convert.FromBase64String(new System.IO.StreamReader(context.Request.InputStream).ReadToEnd()));
                lock (Requests) Requests.Add(context.Request.HttpMethod + " " + context.Request.Headers["X-ST-APPKEY"] + " " + body);
                string bundleId = JsonDocument.Parse(body).RootElement.GetProperty("bundle_id").GetString();
                byte[] answer = Encoding.UTF8.GetBytes("{\"code\":901,\"msg\":\"no app " + bundleId + "\"}");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }
    }
}

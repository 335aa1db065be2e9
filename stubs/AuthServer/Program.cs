// STAND-IN: not the real MFA authentication server. A small console program that lets the project
// run here: REST (QuariVo.AuthServerRestApi) at <root>/AuthServer/REST/OATH/OATHServer.aspx, SOAP
// (AlteRex.AuthService contract) at <root>/AuthServerWCFService/SyleLioAuthServerWCFService.svc, and GET /push/approve|deny?user=NAME to
// answer a pending push. Listens on 127.0.0.1 only. Usage: mono AuthServer.exe <port> [datafile]
using System;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading;
using AlteRex.AuthService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AuthServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 0;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono AuthServer.exe <port> [datafile]");
                Environment.Exit(2);
            }
            var file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AuthServer.json");
            var store = new Store(JsonConvert.DeserializeObject<Data>(File.ReadAllText(file)));

            var root = "http://127.0.0.1:" + port;
            var listener = new HttpListener();
            listener.Prefixes.Add(root + "/AuthServer/REST/");
            listener.Prefixes.Add(root + "/push/");
            listener.Start();
            var host = new ServiceHost(new SoapService(store), new Uri(root + "/AuthServerWCFService/SyleLioAuthServerWCFService.svc"));
            // Exact host matching keeps Mono's WCF listener on 127.0.0.1 (the default binds every address).
            host.AddServiceEndpoint(typeof(ISyleLioAuthServerWCFService), new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact }, "");
            host.Open();
            Console.WriteLine("AuthServer stand-in listening: REST {0}/AuthServer/REST/OATH/OATHServer.aspx, SOAP {0}/AuthServerWCFService/SyleLioAuthServerWCFService.svc, data {1}", root, file);

            while (true)
            {
                var ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(store, ctx));
            }
        }

        static void Serve(Store store, HttpListenerContext ctx)
        {
            var req = ctx.Request;
            var path = req.Url.AbsolutePath;
            string body, contentType = "text/plain";
            int status = 200;
            try
            {
                if (req.HttpMethod == "POST" && path.Equals("/AuthServer/REST/OATH/OATHServer.aspx", StringComparison.OrdinalIgnoreCase))
                {
                    JObject json;
                    using (var reader = new StreamReader(req.InputStream)) json = JObject.Parse(reader.ReadToEnd());
                    // HTTP header mode (UseHttpAuthHeader): the account comes as Basic credentials.
                    var auth = req.Headers["Authorization"];
                    if (auth != null && auth.StartsWith("Basic ") && json["spAccountLoginName"] == null)
                    {
                        var pair = Encoding.ASCII.GetString(Convert.FromBase64String(auth.Substring(6))).Split(new[] { ':' }, 2);
                        json["spAccountLoginName"] = pair[0];
                        json["spAccountLoginKey"] = pair.Length > 1 ? pair[1] : "";
                    }
                    body = store.Handle(json).ToString(Formatting.None);
                    contentType = "application/json";
                }
                else if (req.HttpMethod == "GET" && (path == "/push/approve" || path == "/push/deny"))
                {
                    var user = req.QueryString["user"];
                    var id = store.AnswerPush(user, path == "/push/approve");
                    status = id == null ? 404 : 200;
                    body = id ?? "no pending push for " + user;
                }
                else
                {
                    status = 404;
                    body = "not found";
                }
            }
            catch (Exception ex)
            {
                status = 400;
                body = ex.Message;
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}

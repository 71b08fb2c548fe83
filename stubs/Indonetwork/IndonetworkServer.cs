/*
 * A stand-in for the Indonetwork site, which can't be had here: it serves search listings and the
 * user API from a small data file, on HttpListener. Main serves on the prefix given (by default
 * http://localhost:8080/) until it is killed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Indonetwork
{
    public class IndonetworkServer
    {
        private const int PageSize = 5;

        private readonly HttpListener listener = new HttpListener();
        private readonly JObject data;

        public IndonetworkServer(string prefix, string dataFile)
        {
            listener.Prefixes.Add(prefix);
            data = JObject.Parse(File.ReadAllText(dataFile));
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:8080/";
            new IndonetworkServer(prefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json")).Start();
            Console.WriteLine(prefix);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await listener.GetContextAsync();
                    }
                    catch (Exception) when (!listener.IsListening)
                    {
                        return;
                    }

                    Answer(context);
                }
            });
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (path == "/search")
            {
                string q = context.Request.QueryString["q"] ?? "";
                string category = context.Request.QueryString["category"];
                int page = int.TryParse(context.Request.QueryString["page"], out int number) ? number : 1;
                StringBuilder html = new StringBuilder("<html><body>");
                foreach (JToken product in data["products"]
                    .Where(p => ((string)p["title"]).IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Where(p => string.IsNullOrEmpty(category) || (string)p["category"] == category)
                    .Skip((page - 1) * PageSize).Take(PageSize))
                {
                    html.AppendFormat("<div class=\"product\" data-id=\"{0}\" data-user=\"{1}\"><a href=\"/product/{0}\">{2}</a></div>", product["id"], product["user"], WebUtility.HtmlEncode((string)product["title"]));
                }

                Reply(context, 200, "text/html", html.Append("</body></html>").ToString());
                return;
            }

            JToken user = path.StartsWith("/api/users/") ? data["users"].FirstOrDefault(u => (string)u["id"] == path.Substring("/api/users/".Length)) : null;
            if (user == null)
            {
                Reply(context, 404, "text/plain", "Not found");
                return;
            }

            Reply(context, 200, "application/json", new JObject { ["data"] = user }.ToString());
        }

        private static void Reply(HttpListenerContext context, int status, string contentType, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}

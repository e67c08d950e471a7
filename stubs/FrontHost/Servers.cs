// Stand-ins for the school API server and the iiko server: HttpListeners on the addresses of config.xml,
// with their token, children, iiko login, password and stores from data.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Plugin.App.Extensions;
using Plugin.App.Models;

namespace FrontHost
{
    public class Servers : IDisposable
    {
        private readonly string directory;
        private readonly JObject data;
        private readonly HttpListener school = new HttpListener();
        private readonly HttpListener iiko = new HttpListener();
        private string iikoKey;
        private bool closed;

        public Servers(string directory)
        {
            this.directory = directory;
            var config = File.ReadAllText(Path.Combine(directory, "config.xml")).GetObjectFromXML<Config>();
            data = JObject.Parse(File.ReadAllText(Path.Combine(directory, "data.json")));
            Listen(school, "school", config.SchoolApiBaseUrl.TrimEnd('/') + "/", HandleSchool);
            Listen(iiko, "iiko", $"http://{config.IikoDomen}:{config.IikoPort}/", HandleIiko);
        }

        public List<string> Received { get; } = new List<string>();

        private void Listen(HttpListener listener, string name, string prefix, Func<HttpListenerRequest, string, string, (int, object)> handle)
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            var basePath = new Uri(prefix).AbsolutePath.Length;
            new Thread(() =>
            {
                while (!closed)
                {
                    try
                    {
                        var context = listener.GetContext();
                        var request = context.Request;
                        var body = new StreamReader(request.InputStream).ReadToEnd();
                        var (status, content) = handle(request, request.Url.AbsolutePath.Substring(basePath), body);
                        Console.WriteLine($"{name}: {request.HttpMethod} {request.Url.PathAndQuery} {body} -> {status}");
                        var bytes = content as byte[] ?? Encoding.UTF8.GetBytes((string)content ?? "");
                        context.Response.StatusCode = status;
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                    catch (Exception exception)
                    {
                        if (!closed)
                            Console.WriteLine($"{name}: {exception.Message}");
                    }
                }
            }) { IsBackground = true }.Start();
        }

        private (int, object) HandleSchool(HttpListenerRequest request, string path, string body)
        {
            if (path.StartsWith("photos/"))
                return (200, File.ReadAllBytes(Path.Combine(directory, Path.GetFileName(path))));
            if (request.Headers["Authorization"] != "Bearer " + data["apiToken"])
                return (401, null);

            var parts = path.Split('/');
            if (parts[0] == "children")
            {
                var child = data["children"].FirstOrDefault(item =>
                    string.Equals((string)item["iikoBizId"], parts[1], StringComparison.OrdinalIgnoreCase));
                if (child == null)
                    return (404, null);
                if (parts.Length == 2)
                    return (200, child.ToString());
                child["cardBlocked"] = true;
                return (200, null);
            }

            Received.Add($"{path} {body}");
            return (200, null);
        }

        private (int, object) HandleIiko(HttpListenerRequest request, string path, string body)
        {
            var query = request.QueryString;
            switch (path)
            {
                case "resto/api/auth":
                    using (var sha1 = SHA1.Create())
                    {
                        var hash = sha1.ComputeHash(Encoding.UTF8.GetBytes((string)data["iikoPassword"]));
                        if (query["login"] != (string)data["iikoLogin"] || query["pass"] != string.Concat(hash.Select(b => b.ToString("x2"))))
                            return (401, null);
                    }
                    // Each login replaces the single valid key, so an earlier key stops working;
                    // the iiko server keeps other issued keys valid.
                    iikoKey = Guid.NewGuid().ToString();
                    return (200, iikoKey);
                case "resto/api/corporation/stores" when query["key"] == iikoKey:
                    return (200, new XElement("corporateItemDtoes", data["stores"].Select(store => new XElement("corporateItemDto",
                        new XElement("id", (string)store["id"]), new XElement("name", (string)store["name"]), new XElement("type", "STORE")))).ToString());
                case "resto/api/logout":
                    // Ignores the key passed in and clears the current one, whereas the iiko
                    // server releases only the key given to it.
                    iikoKey = null;
                    return (200, null);
                default:
                    return (401, null);
            }
        }

        public void Dispose()
        {
            closed = true;
            school.Close();
            iiko.Close();
        }
    }
}

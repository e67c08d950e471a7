using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using IikoServerClients.Models;

namespace IikoServerClients
{
    public class StoreIikoClient
    {
        private readonly PosAuthenticateData authenticateData;

        public StoreIikoClient(PosAuthenticateData authenticateData)
        {
            this.authenticateData = authenticateData;
        }

        public List<Store> GetStores()
        {
            try
            {
                using (var httpClient = new HttpClient { BaseAddress = GetBaseAddress() })
                {
                    var key = httpClient.GetStringAsync(
                        $"resto/api/auth?login={Uri.EscapeDataString(authenticateData.Login)}&pass={GetPasswordHash()}").Result;
                    try
                    {
                        var xml = httpClient.GetStringAsync($"resto/api/corporation/stores?key={key}").Result;
                        return XDocument.Parse(xml).Root.Elements("corporateItemDto")
                            .Where(item => (string)item.Element("type") == "STORE")
                            .Select(item => new Store { Id = (Guid)item.Element("id"), Name = (string)item.Element("name") })
                            .ToList();
                    }
                    finally
                    {
                        httpClient.GetStringAsync($"resto/api/logout?key={key}").Wait();
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private Uri GetBaseAddress()
        {
            var server = authenticateData.Server;
            var builder = new UriBuilder(server.Contains("://") ? server : "http://" + server);
            if (authenticateData.Port.HasValue)
                builder.Port = authenticateData.Port.Value;

            return builder.Uri;
        }

        private string GetPasswordHash()
        {
            using (var sha1 = SHA1.Create())
            {
                var hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(authenticateData.Password));
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }
        }
    }
}

/*
 * Reads the store list from a server's resto API. GetStores logs in to get a session key, fetches
 * the corporation items with that key, and logs out in a finally block, so the key is released
 * whether parsing succeeds or fails. Any exception, including one from the logout, makes it return
 * null instead of a list.
 */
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
                var server = new UriBuilder(authenticateData.Server.Contains("://") ? authenticateData.Server : "http://" + authenticateData.Server);
                // With no configured port, the builder keeps its own port, which is 80 in that
                // example.
                server.Port = authenticateData.Port ?? server.Port;
                var hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(authenticateData.Password));

                using (var httpClient = new HttpClient { BaseAddress = server.Uri })
                {
                    var key = httpClient.GetStringAsync(
                        $"resto/api/auth?login={Uri.EscapeDataString(authenticateData.Login)}&pass={string.Concat(hash.Select(b => b.ToString("x2")))}").Result;
                    try
                    {
                        var xml = httpClient.GetStringAsync($"resto/api/corporation/stores?key={key}").Result;
                        // Only items typed STORE are kept; a missing or malformed id makes the
                        // Guid cast throw, and that ends in null.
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
    }
}

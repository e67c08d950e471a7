/*
 * Base for school API clients: one HttpClient per instance, with the base address and a Bearer
 * token on every request. Get throws on a failed status or bad JSON, while Post catches all errors
 * and reports only success as a bool.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;

namespace SchoolRestClients
{
    public abstract class BaseClient
    {
        protected readonly HttpClient HttpClient;

        protected BaseClient(string baseAddress, string token)
        {
            HttpClient = new HttpClient { BaseAddress = new Uri(baseAddress.TrimEnd('/') + "/") };
            HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }

        protected T Get<T>(string path)
        {
            var response = HttpClient.GetAsync(path).Result;
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
        }

        protected bool Post(string path, object body)
        {
            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                return HttpClient.PostAsync(path, content).Result.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

/*
 * Reads config.xml from the front's plugin config directory and deserializes it into a Config. A
 * missing file raises FileNotFoundException naming the full path.
 */
using System.IO;
using IikoServerClients;
using Newtonsoft.Json;
using Plugin.App.Models;
using Plugin.App.Extensions;
using Resto.Front.Api;

namespace Plugin.App.Helpers
{
    public static class LocalConfigLoader
    {
        public const string ConfigFileName = "config.xml";
        public const string ApiBaseUrl = "https://school-api.example/api/v01";
        
        public static Config Load(IPluginIntegrationService service)
        {
            string configFilePath = Path.Combine(service.GetConfigsDirectoryPath(), ConfigFileName);
            if (File.Exists(configFilePath))
            {
                // XML parse errors are not caught here and reach the caller.
                return File.ReadAllText(configFilePath).GetObjectFromXML<Config>();
            }
            
            throw new FileNotFoundException($"File {configFilePath} not exists");
        }
    }
}

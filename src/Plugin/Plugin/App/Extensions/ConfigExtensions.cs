/*
 * Copies the iiko server connection settings from a plugin config into a new PosAuthenticateData,
 * with IikoDomen becoming Server; no value is checked or defaulted.
 */
using IikoServerClients.Models;
using Plugin.App.Models;

namespace Plugin.App.Extensions
{
    public static class ConfigExtensions
    {
        public static PosAuthenticateData GetPosAuthenticateData(this IConfig config)
        {
            return new PosAuthenticateData()
            {
                Login = config.IikoLogin,
                Password = config.IikoPassword,
                Port = config.IikoPort,
                Server = config.IikoDomen
            };
        }
    }
}

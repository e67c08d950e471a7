/*
 * Plain settings object deserialized from config.xml: logging, machine id, API token and school
 * API URL, plus the iiko server domain, optional port, login and password.
 */
using System;

namespace Plugin.App.Models
{
    public class Config : IConfig
    {
        public bool EnableAdvancedLogging { get; set; }
        public Guid MachineId { get; set; }
        public string ApiToken { get; set; }

        public string SchoolApiBaseUrl { get; set; }
        public string IikoDomen { get; set; }
        public int? IikoPort { get; set; }
        public string IikoLogin { get; set; }
        public string IikoPassword { get; set; }
    }
}

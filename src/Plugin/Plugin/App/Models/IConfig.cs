/*
 * Read-only settings: logging flag, machine id, school API token and URL, and resto server
 * connection data.
 */
using System;

namespace Plugin.App.Models
{
    public interface IConfig
    {
        bool EnableAdvancedLogging { get; }
        Guid MachineId { get; }
        string ApiToken { get; }
        string SchoolApiBaseUrl { get; }
        string IikoDomen { get; }
        int? IikoPort { get; }
        string IikoLogin { get; }
        string IikoPassword { get; }
    }
}

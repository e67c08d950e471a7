using System;

namespace Plugin.App.Models
{
    public interface IConfig
    {
        bool EnableAdvancedLogging { get; set; }
        Guid MachineId { get; set; }
        string ApiToken { get; set; }
        string SchoolApiBaseUrl { get; set; }
        string IikoDomen { get; set; }
        int? IikoPort { get; set; }
        string IikoLogin { get; set; }
        string IikoPassword { get; set; }
    }
}

/*
 * Asks the status client to mark the plugin active and shows an error notification with the
 * default five-second timeout when the call returns false.
 */
using IikoServerClients.Models;
using Plugin.App.Extensions;

namespace Plugin.App.Helpers
{
    internal class StatusNotifier
    {
        internal static void SendStatusNotify()
        {
            if (!PluginContext.StatusClient.SetActiveStatus())
            {
                PluginContext.Operations.AddErrorMessage(
                    "Ошибка при установке статуса активности плагина");
            }
        }
    }
}

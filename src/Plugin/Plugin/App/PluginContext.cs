/*
 * Static holder shared across the plugin. SchoolPlugin's constructor assigns all twelve settable
 * members once; until then each of them is null.
 */
using IikoServerClients;
using Plugin.App.Models;
using Plugin.App.Queues;
using Plugin.App.Wpf;
using Resto.Front.Api;
using Resto.Front.Api.Data.Security;
using SchoolRestClients;
using Serilog;

namespace Plugin.App
{
    public static class PluginContext
    {
        public static IOperationService Operations { get; set; }
        public static INotificationService Notifications { get; set; }
        public static ILog IikoLogger { get; set; }
        public static ILogger Logger { get; set; }
        /// <summary>
        /// Asks Operations again on every read, so Operations must already be set, and the result
        /// is not cached.
        /// </summary>
        public static ICredentials Credentials => Operations.GetCredentials();
        public static ViewSession ViewSession { get; set; }
        public static ChildClient ChildClient { get; set; }
        public static ImageClient ImageClient { get; set; }
        public static StatusClient StatusClient { get; set; }
        public static StoreClient StoreClient { get; set; }
        public static IikoOrderClient IikoOrderClient { get; set; }
        public static StoreIikoClient StoreIikoClient { get; set; }
        public static ICachedQueue<SendOrdersQueueData> OrdersSendQueue { get; set; }
    }
}

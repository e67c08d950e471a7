/*
 * Plugin entry point. The constructor loads local config and fills the plugin's own PluginContext
 * with host services, a Serilog logger and API clients. It then registers handlers and workers and
 * calls StatusNotifier. Everything it subscribes goes onto one stack, so Dispose releases it in
 * the reverse order of creation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IikoServerClients;
using Plugin.App.Cache;
using Plugin.App.Extensions;
using Plugin.App.Handlers.IikoNotifications;
using Plugin.App.Helpers;
using Plugin.App.Models;
using Plugin.App.Processors;
using Plugin.App.Queues;
using Plugin.App.Wpf;
using Resto.Front.Api;
using SchoolRestClients;
using Serilog;

namespace Plugin.App
{
    public class SchoolPlugin : IFrontPlugin
    {
        private readonly Stack<IDisposable> subscriptions = new Stack<IDisposable>();

        public SchoolPlugin()
        {
            var integration = Resto.Front.Api.PluginContext.Integration;
            var config = LocalConfigLoader.Load(integration);
            var directory = integration.GetConfigsDirectoryPath();
            // An empty or missing SchoolApiBaseUrl falls back to the loader's default address.
            var baseUrl = string.IsNullOrEmpty(config.SchoolApiBaseUrl) ? LocalConfigLoader.ApiBaseUrl : config.SchoolApiBaseUrl;

            // PluginContext is filled before any handler or worker below is constructed.
            PluginContext.Operations = Resto.Front.Api.PluginContext.Operations;
            PluginContext.Notifications = Resto.Front.Api.PluginContext.Notifications;
            PluginContext.IikoLogger = Resto.Front.Api.PluginContext.Log;
            PluginContext.Logger = new LoggerConfiguration().WriteTo.IikoSink().CreateLogger();
            PluginContext.ViewSession = new ViewSession();
            PluginContext.ChildClient = new ChildClient(baseUrl, config.ApiToken);
            PluginContext.ImageClient = new ImageClient(baseUrl, config.ApiToken, Path.Combine(directory, "Images"));
            PluginContext.StatusClient = new StatusClient(baseUrl, config.ApiToken, config.MachineId);
            PluginContext.StoreClient = new StoreClient(baseUrl, config.ApiToken);
            PluginContext.IikoOrderClient = new IikoOrderClient(baseUrl, config.ApiToken);
            PluginContext.StoreIikoClient = new StoreIikoClient(config.GetPosAuthenticateData());
            // The send queue is backed by JSON files in an OrdersSendQueue folder under the
            // configs directory.
            PluginContext.OrdersSendQueue = new CachedQueue<SendOrdersQueueData>(
                new FileCache<SendOrdersQueueData>(Path.Combine(directory, "OrdersSendQueue")));

            subscriptions.Push(new OrderChangedHandler());
            subscriptions.Push(new OrderScreenHandler());
            subscriptions.Push(new PaymentScreenHandler());
            subscriptions.Push(new SyncProcessor());
            // Workers.Initialize gets the same stack, so anything pushed onto it there is also
            // disposed by Dispose.
            Workers.Workers.Initialize(subscriptions);

            StatusNotifier.SendStatusNotify();
        }

        public void Dispose()
        {
            // Popping empties the stack, so a second Dispose call does nothing.
            while (subscriptions.Count > 0)
                subscriptions.Pop().Dispose();
        }
    }
}

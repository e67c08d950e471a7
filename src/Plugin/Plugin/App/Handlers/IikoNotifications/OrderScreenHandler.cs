using System;
using Plugin.App.Extensions;
using Plugin.App.Helpers;
using Resto.Front.Api.Data.Screens;

namespace Plugin.App.Handlers.IikoNotifications
{
    public class OrderScreenHandler : IDisposable
    {
        private readonly IDisposable subscription;

        internal OrderScreenHandler()
        {
            subscription = PluginContext.Notifications.ScreenChanged.Subscribe(ScreenChangedHandle);
        }

        /// <summary>
        /// Repeats the balance and blocked-card warnings whenever an order edit screen opens for an
        /// order with an identified customer. Other screens are ignored.
        /// </summary>
        private void ScreenChangedHandle(IScreen screen)
        {
            if (screen is IOrderEditScreen orderEditScreen)
            {
                try
                {
                    if (!orderEditScreen.Order.IsCustomerHaveIikoBizId()) return;

                    var order = orderEditScreen.Order;
                    var child = PluginContext.ChildClient.GetChild(order.GetCustomer().IikoBizId);

                    // The balance warning runs in the background after a short delay.
                    BadBalanceNotifer.TryShowBadBalaceMessage(order.Id, child);
                    CardBlockedNotifer.TryShowCardBlockedMessage(child);
                }
                catch (Exception exception)
                {
                    PluginContext.Logger.Error(exception, exception.Message);
                }
            }
        }

        public void Dispose()
        {
            subscription.Dispose();
        }
    }
}

/*
 * Handles every order change reported by the front. For orders whose first customer has an
 * IikoBizId, a change of customer is recorded in the order's external data, the child's photos are
 * cached and a blocked-card warning is shown; a balance check follows, and a closed order is
 * queued once for the school server. For other orders, any leftover "OrderExternalData" is
 * removed. Each step logs and swallows its own exceptions, so the subscription keeps running;
 * Dispose ends it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Newtonsoft.Json;
using Plugin.App.Extensions;
using Plugin.App.Helpers;
using Plugin.App.Models;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.UI;
using File = System.IO.File;
using SchoolRestClients.Models;
using IView = Plugin.App.Wpf.Views.IView;

namespace Plugin.App.Handlers.IikoNotifications
{
    public class OrderChangedHandler : IDisposable
    {
        private readonly IDisposable subscription;
        private static readonly HashSet<Guid> OrdersWithIikoPayment = new HashSet<Guid>();
        /// <summary>
        /// Static, so the ids of queued orders are shared by all instances and kept for the life of
        /// the process; this class never removes entries.
        /// </summary>
        private static readonly HashSet<Guid> CompletedOrders = new HashSet<Guid>();

        internal OrderChangedHandler()
        {
            subscription = PluginContext.Notifications.OrderChanged.Subscribe(OrderChangedHandle);
        }

        private void OrderChangedHandle(EntityChangedEventArgs<IOrder> arg)
        {
            try
            {
                var order = arg.Entity;

                if (order.IsCustomerHaveIikoBizId())
                {
                    // CheckInHandle runs before CloseOrderHandle, so the customer bookkeeping is
                    // also done on the change that closes the order.
                    CheckInHandle(order);
                    CloseOrderHandle(order);
                }
                else
                {
                    TryClearOrderAdditionalData(order);
                }

                
            }
            catch (Exception exception)
            {
                PluginContext.Logger.Error(exception, exception.Message);
            }
        }

        private void TryClearOrderAdditionalData(IOrder order)
        {
            try
            {
                // Deletion is attempted only when the key exists, so most changes to orders
                // without a customer cause no edit.
                if (PluginContext.Operations.TryGetOrderExternalDataByKey(order, "OrderExternalData") != null)
                {
                    PluginContext.Operations.TryEditCurrentOrder((arg) =>  arg.operationService.DeleteOrderExternalData("OrderExternalData", arg.order, PluginContext.Credentials));
                }
            }
            catch (Exception exception)
            {
                PluginContext.Logger.Error(exception, exception.Message);
            }
        }

        private void CheckInHandle(IOrder order)
        {
            try
            {
                var child = PluginContext.ChildClient.GetChild(order.GetCustomer().IikoBizId);
                // When the customer is stored, later changes of the same order with the same
                // customer skip photo caching and the blocked-card message.
                if (order.IsCustomerChanged())
                {
                    var externalData = new OrderExternalData()
                    {
                        PreviousCustomerId = order.GetCustomer().IikoBizId,
                    };

                    PluginContext.Operations.TryEditCurrentOrder(
                        (x) => x.operationService.AddOrderExternalData(
                            "OrderExternalData",
                            externalData.ToJson(),
                            false,
                            x.order,
                            PluginContext.Credentials));

                    // Each photo URL of the child is handed to the image client for caching.
                    child
                        .Photos.Select(p => p.Url).ToList()
                        .ForEach(url => PluginContext.ImageClient.CachingFile(url));

                    CardBlockedNotifer.TryShowCardBlockedMessage(child);
                }

                // Runs on every change for such orders, not only when the customer changes.
                BadBalanceNotifer.TryShowBadBalaceMessage(order.Id, child);
            }
            catch (Exception exception)
            {
                // Removing the stored id makes the next change look like a new customer, so the
                // check-in steps are tried again.
                TryClearOrderAdditionalData(order);
                PluginContext.Logger.Error(exception, exception.Message);
            }
        }

        private void CloseOrderHandle(IOrder order)
        {
            try
            {
                // CompletedOrders makes sure each closed order is queued at most once per process,
                // even if more change events arrive for it.
                if (order.Status == OrderStatus.Closed && !CompletedOrders.Contains(order.Id))
                {
                    var posOrder = OrderBuilder.BuildOrder(order);

                    if (posOrder != null)
                    {
                        PluginContext.OrdersSendQueue.Enqueue(posOrder);
                        // The order is marked only after a successful build, so a null from
                        // BuildOrder lets the next change try again.
                        CompletedOrders.Add(order.Id);
                    }
                }
            }
            catch (Exception exception)
            {
                PluginContext.Logger.Error(exception, exception.Message);
            }
        }
        
        public void Dispose()
        {
            subscription.Dispose();
        }
    }
}

/*
 * Built with a one-minute interval, this worker empties the order send queue and sends one entry
 * at a time to the school server. Entries whose send returns false are queued again after the
 * loop, so a failing order is not retried in the same run.
 */
using System;
using System.Collections.Generic;
using Plugin.App.Helpers;
using Plugin.App.Models;
using SchoolRestClients.Models;

namespace Plugin.App.Workers
{
    public class OrderSendWorker : BaseWorker
    {
        public OrderSendWorker(bool isRun = true) : base(nameof(OrderSendWorker), TimeSpan.FromMinutes(1), isRun)
        {
        }

        public override void Elapsed()
        {
            var failedOrders = new List<SendOrdersQueueData>();
            while (PluginContext.OrdersSendQueue.Peek() != null)
            {
                var order = PluginContext.OrdersSendQueue.Dequeue();

                if (!PluginContext.IikoOrderClient.SendOrder(
                        new List<Order> { order.SchoolOrder }, order.CustomerId))
                    failedOrders.Add(order);
            }

            // Enqueuing again gives failed entries new, later keys, so they go behind anything
            // queued in the meantime.
            failedOrders.ForEach(o => PluginContext.OrdersSendQueue.Enqueue(o));
        }
    }
}

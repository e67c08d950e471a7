/*
 * Tests of the disk-backed order send queue. Closing an order with a child guest queues it once,
 * and the entry survives a plug-in restart. OrderSendWorker sends queued orders to the school
 * server, or leaves refused ones at the head of the queue. CachedQueue over FileCache keeps
 * first-in first-out order across instances.
 */
using System;
using System.IO;
using System.Linq;
using Plugin.App;
using Plugin.App.Cache;
using Plugin.App.Models;
using Plugin.App.Queues;
using Plugin.App.Workers;
using Resto.Front.Api.Data.Orders;
using Xunit;

namespace Plugin.Tests
{
    public class SendOrderTests
    {
        [Fact]
        public void ClosedChildOrderIsQueuedOnceAndStaysQueuedAfterRestart()
        {
            using (var front = Till.Start())
            {
                var queue = Path.Combine(front.GetConfigsDirectoryPath(), "OrdersSendQueue");
                front.Run("order", "add 120 Борщ", Till.Guest);
                // Directory.Delete without recursion throws on a non-empty folder, so this also
                // proves nothing was queued before the close. The close then runs with the folder
                // missing.
                Directory.Delete(queue);
                front.Run("close");
                Directory.CreateDirectory(queue);
                // Edits made after the close must not queue the order a second time, which the
                // Peek below checks.
                front.Run(Till.Guest, "add 10 Чай");
                front.Dispose();

                using (Till.Start(front.GetConfigsDirectoryPath()))
                {
                    var queued = PluginContext.OrdersSendQueue.Dequeue();
                    Assert.Equal(front.Current.Id.ToString(), queued.SchoolOrder.IikoId);
                    Assert.Equal("Борщ", queued.SchoolOrder.Items.Single().Product.Name);
                    // The product id comes from the item's IProduct.Id, which ProductItem keeps
                    // separate from the item's own Id.
                    Assert.Equal(((IOrderProductItem)front.Current.Items[0]).Product.Id.ToString(), queued.SchoolOrder.Items[0].Product.IikoId);
                    Assert.Null(PluginContext.OrdersSendQueue.Peek());
                }
            }
        }

        [Theory]
        [InlineData("school-token", 0)]
        [InlineData("wrong", 2)]
        public void WorkerSendsQueuedOrdersAndKeepsRefusedInOrder(string token, int left)
        {
            using (var servers = Till.Servers())
            using (var front = Till.Start(null, ("ApiToken", token)))
            {
                front.Run("order", Till.Guest, "close", "order", Till.Guest, "close");

                new OrderSendWorker(false).Elapsed();

                // Servers answers a wrong token with 401 before recording the request, so Received
                // counts only accepted sends. Refused orders stay queued, with order number 1
                // first.
                Assert.Equal(2 - left, servers.Received.Count(line => line.StartsWith("orders/11111111-1111-1111-1111-111111111111")));
                Assert.Equal(left == 0 ? null : 1, PluginContext.OrdersSendQueue.Peek()?.SchoolOrder.CheckoutOrderNumber);
            }
        }

        [Fact]
        public void QueueIsFirstInFirstOutAcrossInstances()
        {
            var directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var queue = new CachedQueue<SendOrdersQueueData>(new FileCache<SendOrdersQueueData>(directory));
            var first = new SendOrdersQueueData();
            var second = new SendOrdersQueueData { CustomerId = Guid.NewGuid() };
            queue.Enqueue(first);
            queue.Enqueue(second);

            var again = new CachedQueue<SendOrdersQueueData>(new FileCache<SendOrdersQueueData>(directory));
            Assert.Equal(first.CustomerId, again.Dequeue().CustomerId);
            Assert.Equal(second.CustomerId, again.Dequeue().CustomerId);
            Assert.Null(again.Dequeue());
        }
    }
}

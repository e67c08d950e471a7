/*
 * Shows an error notification when the order total exceeds the child's balance, overdraft is off
 * and the card is not blocked. The check runs on a thread-pool task after 500 ms and reads the
 * order again by id, so the caller never waits for it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using Plugin.App.Extensions;
using Resto.Front.Api.Data.Orders;
using SchoolRestClients.Models;

namespace Plugin.App.Helpers
{
    class BadBalanceNotifer
    {
        public static void TryShowBadBalaceMessage(Guid orderGuid, Child child)
        {
            Task.Run(() =>
            {
                Thread.Sleep(500);
                var order = PluginContext.Operations.GetOrderById(orderGuid);
                if (order.ResultSum > child.Balance && !child.IsOverdraftEnabled && !child.CardBlocked)
                {
                    // Example: total 300 and balance 120 give a shortfall of 180 in the message.
                    PluginContext.Operations.AddErrorMessage(
                        $"{order.ResultSum} Баланс ученика {child.Balance} рублей. К доплате: {order.ResultSum - child.Balance} рублей",
                        TimeSpan.FromSeconds(5)
                    );
                }
            });
        }
    }
}

/*
 * Finds the first customer attached to an order. Compares that customer with the customer id
 * stored as JSON under the order key "OrderExternalData" to decide whether the customer changed
 * since it was last recorded.
 */
using System.Linq;
using Plugin.App.Models;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Extensions
{
    public static class OrderExtensions
    {
        public static bool IsCustomerChanged(this IOrder order)
        {
            var currentCustomer = order.GetCustomer();
            var externalData = PluginContext.Operations.TryGetOrderExternalDataByKey(order, "OrderExternalData")?.GetObjectFromJson<OrderExternalData>();

            // With no customer, a change is reported only while a previously stored id is still
            // present.
            if (!order.CustomerIds.Any())
                return externalData != null;

            // Missing stored data counts as a change; otherwise the stored id must equal the
            // current customer's IikoBizId.
            return externalData == null || !externalData.PreviousCustomerId.Equals(currentCustomer.IikoBizId);
        }

        public static bool IsCustomerHaveIikoBizId(this IOrder order)
        {
            // Requires at least one customer and a non-empty IikoBizId on the first one.
            return order.CustomerIds?.Any() == true && order.GetCustomer().IikoBizId != System.Guid.Empty;
        }

        public static IClient GetCustomer(this IOrder order)
        {
            if (order.CustomerIds.Any())
            {
                var customerId = order.CustomerIds.First();
                return PluginContext.Operations.GetClientById(customerId);
            }

            return null;
        }
    }
}

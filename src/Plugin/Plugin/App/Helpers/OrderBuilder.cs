/*
 * Converts a front order into the queue entry sent to the school server. Each product item becomes
 * a position with its amount and product data, other kinds of item are logged and skipped, and the
 * order keeps the front id, total, number and the customer's IikoBizId. Any exception is logged
 * and gives null.
 */
using System;
using System.Collections.Generic;
using Plugin.App.Models;
using Plugin.App.Extensions;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using SchoolRestClients.Models;

namespace Plugin.App.Helpers
{
    class OrderBuilder
    {
        internal static SendOrdersQueueData BuildOrder(IOrder order)
        {
            try
            {
                var positions = new List<Position>();
                foreach (var orderItem in order.Items)
                {
                    if (orderItem is IOrderProductItem productItem)
                    {
                        var position = new Position
                        {
                            Amount = (int)productItem.Amount,
                            Product = new Product
                            {
                                Description = productItem.Product?.Description,
                                Name = productItem.Product?.Name,
                                IikoId = productItem.Product?.Id.ToString()
                            }
                        };

                        positions.Add(position);
                    }
                    else
                    {
                        PluginContext.Logger.Warning("Не удалось обработать позицию в заказе", orderItem.ToJson());
                    }
                }

                var schoolOrder = new Order
                {
                    IikoId = order.Id.ToString(),
                    Total = order.ResultSum,
                    Items = positions,
                    CreatedAt = DateTime.Now,
                    CheckoutOrderNumber = order.Number
                };

                return new SendOrdersQueueData
                {
                    SchoolOrder = schoolOrder,
                    CustomerId = order.GetCustomer().IikoBizId
                };
            }
            catch (Exception ex)
            {
                PluginContext.Logger.Error(ex, ex.Message);
                return null;
            }
        }
    }
}

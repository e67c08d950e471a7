/*
 * Posts a list of orders for one customer id and returns false on any failure instead of throwing.
 */
using System;
using System.Collections.Generic;
using SchoolRestClients.Models;

namespace SchoolRestClients
{
    public class IikoOrderClient : BaseClient
    {
        public IikoOrderClient(string baseAddress, string token) : base(baseAddress, token)
        {
        }

        public bool SendOrder(List<Order> orders, Guid customerId) => Post($"orders/{customerId}", orders);
    }
}

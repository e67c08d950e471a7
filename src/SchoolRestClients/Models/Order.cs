/*
 * Order as posted to the school API, with its total, positions, creation time and checkout number.
 */
using System;
using System.Collections.Generic;

namespace SchoolRestClients.Models
{
    public class Order
    {
        public string IikoId { get; set; }
        public decimal Total { get; set; }
        public List<Position> Items { get; set; }
        public DateTime CreatedAt { get; set; }
        public int CheckoutOrderNumber { get; set; }
    }
}

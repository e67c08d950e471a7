/*
 * Queue entry that pairs a school order with the customer IikoBizId it is sent for.
 */
using System;
using SchoolRestClients.Models;

namespace Plugin.App.Models
{
    public class SendOrdersQueueData
    {
        public Order SchoolOrder { get; set; }
        public Guid CustomerId{ get; set; }
    }
}

/*
 * JSON payload stored under the order key "OrderExternalData", recording the last customer seen.
 */
using System;

namespace Plugin.App.Models
{
    public class OrderExternalData
    {
        public Guid PreviousCustomerId { get; set; }
    }
}

/*
 * Id and name of one store read from the server's XML.
 */
using System;

namespace IikoServerClients.Models
{
    public class Store
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}

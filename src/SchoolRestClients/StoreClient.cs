/*
 * Posts a store list, such as one from StoreIikoClient, to the stores endpoint; returns false on
 * failure.
 */
using System.Collections.Generic;
using IikoServerClients.Models;

namespace SchoolRestClients
{
    public class StoreClient : BaseClient
    {
        public StoreClient(string baseAddress, string token) : base(baseAddress, token)
        {
        }

        public bool SendStores(List<Store> stores) => Post("stores", stores);
    }
}

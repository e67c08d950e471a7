/*
 * Reads a child by its external id and asks the API to lock that child's card; LockCard sends the
 * JSON literal null as its body.
 */
using System;
using SchoolRestClients.Models;

namespace SchoolRestClients
{
    public class ChildClient : BaseClient
    {
        public ChildClient(string baseAddress, string token) : base(baseAddress, token)
        {
        }

        public Child GetChild(Guid iikoBizId) => Get<Child>($"children/{iikoBizId}");

        public bool LockCard(Guid iikoBizId) => Post($"children/{iikoBizId}/lock", null);
    }
}

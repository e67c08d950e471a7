/*
 * Posts the machine id to status as JSON {"machineId": ...} and reports only whether the request
 * succeeded.
 */
using System;

namespace SchoolRestClients
{
    public class StatusClient : BaseClient
    {
        private readonly Guid machineId;

        public StatusClient(string baseAddress, string token, Guid machineId) : base(baseAddress, token)
        {
            this.machineId = machineId;
        }

        public bool SetActiveStatus() => Post("status", new { machineId });
    }
}

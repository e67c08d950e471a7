/*
 * Tests with the local servers running. Start-up reports an active status with the machine id. The
 * sync menu item sends the iiko store list to the school server, or shows an error popup when the
 * iiko password or the school token is refused.
 */
using System.Linq;
using Xunit;

namespace Plugin.Tests
{
    public class SyncTests
    {
        [Fact]
        public void SendsActiveStatusWithMachineIdAtStart()
        {
            using (var servers = Till.Servers())
            using (var front = Till.Start())
            {
                Assert.Contains("status {\"machineId\":\"6f1c2a9e-3b4d-4e5f-8a7b-9c0d1e2f3a4b\"}", servers.Received);
                Assert.DoesNotContain(front.Output, line => line.StartsWith("error"));
            }
        }

        [Theory]
        [InlineData("IikoLogin", "admin", "popup: Синхронизация завершена: Список складов списания отправлен на сервер школ")]
        [InlineData("IikoPassword", "wrong", "popup: Ошибка: Не удалось получить список складов списания на с POS-сервера")]
        [InlineData("ApiToken", "wrong", "popup: Ошибка: Не удалось отправить список складов списания на сервер школ")]
        public void SyncsStoresFromMenu(string setting, string value, string popup)
        {
            using (var servers = Till.Servers())
            using (var front = Till.Start(null, (setting, value)))
            {
                // Execute is called without Run's one-second pause, so the popup is expected by
                // the time the menu callback returns.
                front.Execute("menu 1");

                Assert.Contains(popup, front.Output);
                Assert.Equal(value == "admin", servers.Received.Any(line => line.StartsWith("stores [{\"Id\":\"0b7a3c2e") && line.Contains("Склад буфета")));
            }
        }
    }
}

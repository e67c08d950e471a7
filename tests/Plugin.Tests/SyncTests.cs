using System;
using FrontHost;
using Xunit;

namespace Plugin.Tests
{
    public class SyncTests
    {
        [Fact]
        public void SendsActiveStatusWithMachineIdAtStart()
        {
            using (var servers = new Servers(AppDomain.CurrentDomain.BaseDirectory))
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
            using (var servers = new Servers(AppDomain.CurrentDomain.BaseDirectory))
            using (var front = Till.Start((setting, value)))
            {
                front.Execute("menu 1");

                Assert.Contains(popup, front.Output);
                Assert.Equal(value == "admin", servers.Received.Contains(
                    "stores [{\"Id\":\"0b7a3c2e-1f4d-4a6b-9c8e-2d5f7a1b3c4d\",\"Name\":\"Склад столовой\"},{\"Id\":\"5e9d1a3b-7c2f-4e8a-b6d4-1f3a5c7e9b2d\",\"Name\":\"Склад буфета\"}]"));
            }
        }
    }
}

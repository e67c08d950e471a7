/*
 * Adds a plugins-menu button that fetches the stores from the POS server, sends them to the school
 * server and reports the result in an OK popup. A null store list or a false send result stops the
 * process with an error popup. The button stays registered until Dispose releases the
 * subscription.
 */
using System;
using System.Reactive.Linq;
using Plugin.App.Extensions;
using Plugin.App.Helpers;
using Plugin.App.Wpf.Models;
using Plugin.App.Wpf.ViewModels;
using Plugin.App.Wpf.Views;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;

namespace Plugin.App.Processors
{
    internal class SyncProcessor : IDisposable
    {
        private readonly IDisposable subscription;

        internal SyncProcessor()
        {
            //Добавление операции в плагины
            subscription = PluginContext.Operations.AddButtonToPluginsMenu("Синхронизировать склады", TrySyncStores);
        }

        private static void TrySyncStores((Resto.Front.Api.UI.IViewManager viewManager, Resto.Front.Api.IReceiptPrinter receiptPrinter) arg)
        {
            // Exceptions from either client are not caught here.
            var stores = PluginContext.StoreIikoClient.GetStores();

            if (stores == null)
            {
                arg.viewManager.ShowOkPopup("Ошибка", "Не удалось получить список складов списания на с POS-сервера");
                return;
            }

            // The send step is reached only with a non-null list, so the two error popups tell the
            // failures apart.
            if (!PluginContext.StoreClient.SendStores(stores))
            {
                arg.viewManager.ShowOkPopup("Ошибка", "Не удалось отправить список складов списания на сервер школ");
                return;
            }

            arg.viewManager.ShowOkPopup("Синхронизация завершена", "Список складов списания отправлен на сервер школ");
        }

        public void Dispose()
        {
            subscription.Dispose();
        }
    }
}

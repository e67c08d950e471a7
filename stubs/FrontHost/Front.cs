// Stand-in for iikoFront: an in-memory till that starts the plug-in and runs the typed commands of the README.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using Plugin.App;
using Resto.Front.Api;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Screens;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.UI;
using PaymentScreenArgs = System.ValueTuple<Resto.Front.Api.Data.Orders.IOrder, Resto.Front.Api.Data.Organization.IPointOfSale,
    Resto.Front.Api.IOperationService, Resto.Front.Api.UI.IViewManager, Resto.Front.Api.OperationContexts.INavigatingToPaymentScreenOperationContext>;

namespace FrontHost
{
    public class Front : IOperationService, INotificationService, ILog, IPluginIntegrationService, IViewManager, ICredentials, IDisposable
    {
        private readonly string configsDirectory;
        private readonly Subject<EntityChangedEventArgs<IOrder>> orderChanged = new Subject<EntityChangedEventArgs<IOrder>>();
        private readonly Subject<IScreen> screenChanged = new Subject<IScreen>();
        private readonly Subject<PaymentScreenArgs> navigatingToPaymentScreen = new Subject<PaymentScreenArgs>();
        private readonly List<Order> orders = new List<Order>();
        private readonly Dictionary<Guid, Guid> clients = new Dictionary<Guid, Guid>();
        private IFrontPlugin plugin;

        public Front(string configsDirectory)
        {
            this.configsDirectory = configsDirectory;
        }

        public List<string> Output { get; } = new List<string>();
        public List<(string Caption, Action<(IViewManager, IReceiptPrinter)> Callback)> Menu { get; } =
            new List<(string, Action<(IViewManager, IReceiptPrinter)>)>();
        public Order Current { get; private set; }

        public IObservable<EntityChangedEventArgs<IOrder>> OrderChanged => orderChanged;
        public IObservable<IScreen> ScreenChanged => screenChanged;
        public IObservable<PaymentScreenArgs> NavigatingToPaymentScreen => navigatingToPaymentScreen;

        public void Start()
        {
            Resto.Front.Api.PluginContext.Operations = this;
            Resto.Front.Api.PluginContext.Notifications = this;
            Resto.Front.Api.PluginContext.Log = this;
            Resto.Front.Api.PluginContext.Integration = this;
            plugin = new SchoolPlugin();
        }

        public void Execute(string line)
        {
            var words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case "order":
                    Current = new Order { Number = orders.Count + 1 };
                    orders.Add(Current);
                    screenChanged.OnNext(new OrderEditScreen { Order = Current });
                    break;
                case "add":
                    Current.Items.Add(new ProductItem { Name = words[2] });
                    Current.ResultSum += decimal.Parse(words[1]);
                    OnOrderChanged();
                    break;
                case "guest":
                    Current.CustomerIds.Clear();
                    if (words[1] != "-")
                        Current.CustomerIds.Add(GetClientId(Guid.Parse(words[1])));
                    OnOrderChanged();
                    break;
                case "screen":
                    screenChanged.OnNext(new OrderEditScreen { Order = Current });
                    break;
                case "pay":
                    try
                    {
                        // The point of sale and the operation context are null here, whereas
                        // iikoFront passes real ones.
                        navigatingToPaymentScreen.OnNext((Current, null, this, this, null));
                        Print("оплаты: " + string.Join("; ", Current.Payments));
                    }
                    catch (OperationCanceledException)
                    {
                        Print("canceled");
                    }
                    break;
                case "close":
                    Current.Status = OrderStatus.Closed;
                    OnOrderChanged();
                    break;
                case "menu":
                    Menu[int.Parse(words[1]) - 1].Callback((this, null));
                    break;
            }
        }

        public void Print(string line)
        {
            lock (Output)
            {
                Output.Add(line);
                Console.WriteLine(line);
            }
        }

        private void OnOrderChanged() => orderChanged.OnNext(new EntityChangedEventArgs<IOrder> { Entity = Current });

        private Guid GetClientId(Guid iikoBizId)
        {
            var id = clients.FirstOrDefault(client => client.Value == iikoBizId).Key;
            if (id == Guid.Empty)
                clients.Add(id = Guid.NewGuid(), iikoBizId);
            return id;
        }

        public void AddNotificationMessage(string message, string source, TimeSpan timeout) => Print($"notification [{source}]: {message}");

        public void AddErrorMessage(string message, string source, TimeSpan timeout) => Print($"error [{source}]: {message}");

        public void AddWarningMessage(string message, string source, TimeSpan timeout) => Print($"warning [{source}]: {message}");

        public string TryGetOrderExternalDataByKey(IOrder order, string key)
            => ((Order)order).ExternalData.TryGetValue(key, out var value) ? value : null;

        public void AddOrderExternalData(string key, string value, bool isPublic, IOrder order, ICredentials credentials)
            => ((Order)order).ExternalData[key] = value;

        public void DeleteOrderExternalData(string key, IOrder order, ICredentials credentials)
            => ((Order)order).ExternalData.Remove(key);

        public void TryEditCurrentOrder(Action<(IOrder order, IOperationService operationService)> edit)
        {
            if (Current != null)
                edit((Current, this));
        }

        public IClient GetClientById(Guid id) => new Client { IikoBizId = clients[id] };

        public IOrder GetOrderById(Guid id) => orders.First(order => order.Id == id);

        /// <summary>
        /// Always returns a single SchoolCard type, whereas iikoFront returns the payment types set
        /// up on the till.
        /// </summary>
        public IReadOnlyList<IPaymentType> GetPaymentTypes() => new[] { new PaymentType() };

        /// <summary>
        /// Only appends a text line to Payments, whereas iikoFront adds a real payment item to the
        /// order.
        /// </summary>
        public void AddPaymentItem(decimal sum, IPaymentItemAdditionalData additionalData, IPaymentType paymentType, IOrder order, ICredentials credentials)
            => ((Order)order).Payments.Add($"{paymentType.Name} {sum} карта {((IikoCard51PaymentItemAdditionalData)additionalData).Credential}");

        public IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager viewManager, IReceiptPrinter receiptPrinter)> callback)
        {
            var button = (caption, callback);
            Menu.Add(button);
            Print($"меню плагинов {Menu.Count}: {caption}");
            return Disposable.Create(() => Menu.Remove(button));
        }

        public ICredentials GetCredentials() => this;

        public void ShowOkPopup(string title, string message) => Print($"popup: {title}: {message}");

        public void Info(string message) => Print("log info: " + message);

        public void Warn(string message) => Print("log warn: " + message);

        public void Error(string message) => Print("log error: " + message);

        public void Error(string message, Exception exception) => Print($"log error: {message} ({exception.GetType().Name})");

        public string GetConfigsDirectoryPath() => configsDirectory;

        public void Dispose() => plugin?.Dispose();
    }

    public class Order : IOrder
    {
        public Guid Id { get; } = Guid.NewGuid();
        public int Number { get; set; }
        public OrderStatus Status { get; set; }
        public decimal ResultSum { get; set; }
        public List<IOrderItem> Items { get; } = new List<IOrderItem>();
        public List<Guid> CustomerIds { get; } = new List<Guid>();
        public Dictionary<string, string> ExternalData { get; } = new Dictionary<string, string>();
        public List<string> Payments { get; } = new List<string>();
        IReadOnlyList<IOrderItem> IOrder.Items => Items;
        IReadOnlyList<Guid> IOrder.CustomerIds => CustomerIds;
    }

    public class ProductItem : IOrderProductItem, IProduct
    {
        public Guid Id { get; } = Guid.NewGuid();
        /// <summary>
        /// Every item has an amount of 1 and no description, whereas iikoFront reports the amount
        /// actually ordered.
        /// </summary>
        public decimal Amount => 1;
        public IProduct Product => this;
        Guid IProduct.Id { get; } = Guid.NewGuid();
        public string Name { get; set; }
        public string Description => null;
    }

    public class Client : IClient
    {
        public Guid IikoBizId { get; set; }
    }

    public class PaymentType : IPaymentType
    {
        public string Name => "SchoolCard";
    }

    public class OrderEditScreen : IOrderEditScreen
    {
        public IOrder Order { get; set; }
    }
}

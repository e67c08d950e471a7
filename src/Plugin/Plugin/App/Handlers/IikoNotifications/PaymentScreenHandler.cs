/*
 * Intercepts navigation to the payment screen for orders with a school customer and shows a child
 * popup on its own STA thread. The cashier's choice either cancels navigation, blocks the card, or
 * adds a SchoolCard payment for the entered sum. A blocked card skips the popup and payment goes
 * ahead. Any failure returns false, which also cancels navigation.
 */
using System;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading;
using Plugin.App.Extensions;
using Plugin.App.Helpers;
using Plugin.App.Models;
using Plugin.App.Wpf.Models;
using Plugin.App.Wpf.ViewModels;
using Plugin.App.Wpf.Views;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.OperationContexts;
using Resto.Front.Api.UI;
using OrderExtensions = Plugin.App.Extensions.OrderExtensions;
using IView = Plugin.App.Wpf.Views.IView;

namespace Plugin.App.Handlers.IikoNotifications
{
    public class PaymentScreenHandler : IDisposable
    {
        private readonly IDisposable subscription;
        private readonly Serilog.ILogger Logger;

        public PaymentScreenHandler()
        {
            Logger = PluginContext.Logger;
            subscription = PluginContext.Notifications.NavigatingToPaymentScreen
                .Subscribe(TryShowStudentPopap);
        }

        private void TryShowStudentPopap((IOrder order, IPointOfSale pos, IOperationService os, IViewManager vm, INavigatingToPaymentScreenOperationContext op) arg)
        {
            if (arg.order.IsCustomerHaveIikoBizId() && !ShowStudentDialog(arg))
            {
                // Thrown when the dialog returns false, to cancel navigation to the payment
                // screen.
                throw new OperationCanceledException();
            }
        }

        private bool ShowStudentDialog((IOrder order, IPointOfSale pos, IOperationService os, IViewManager vm, INavigatingToPaymentScreenOperationContext op) arg)
        {
            // Set inside the popup thread and read only after Join.
            ChildPopapModel model = null;
            try
            {
                var child = PluginContext.ChildClient.GetChild(arg.order.GetCustomer().IikoBizId);
                if (child.CardBlocked)
                {
                    CardBlockedNotifer.TryShowCardBlockedMessage(child);
                    // Payment goes ahead without the popup; only the blocked-card message is
                    // shown.
                    return true;
                }

                var popapThread = new Thread(() =>
                {
                    try
                    {
                        PluginContext.ViewSession.ShowView(() =>
                        {
                            model = new ChildPopapModel(child, arg.order);
                            return new ChildPopap(new ChildPopapViewModel(model), arg.vm);
                        });
                    }
                    catch (Exception exception)
                    {
                        Logger.Error(exception, exception.Message);
                    }
                    finally
                    {
                        PluginContext.ViewSession.Close();
                    }
                });

                // WPF windows need an STA thread, so the popup gets a dedicated thread with that
                // apartment state.
                popapThread.SetApartmentState(ApartmentState.STA);
                popapThread.Start();
                // Join blocks the handler until the popup closes, so the model then holds the
                // cashier's choice.
                popapThread.Join();

                // If the view factory never ran, model is still null and this throws; the catch
                // turns that into false.
                if (model.IsCancel)
                    return false;

                if (model.IsNeedBlockCard)
                {

                    // CardBlocked takes the result of LockCard, and the message is shown only if
                    // that result is true.
                    child.CardBlocked = PluginContext.ChildClient.LockCard(arg.order.GetCustomer().IikoBizId);
                    CardBlockedNotifer.TryShowCardBlockedMessage(child);
                }
                else if (model.IikoPaySum > 0)
                {
                    // A zero or negative sum adds no payment but still returns true.
                    AddIikoPayment(arg.order, arg.os, model.IikoPaySum, child.CardNumber);
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                return false;
            }
        }

        private void AddIikoPayment(IOrder order, IOperationService os, decimal iikoPaySum, string cardNumber)
        {
            // First throws if no payment type is named SchoolCard (case is ignored);
            // ShowStudentDialog's catch then returns false.
            var paymentType = PluginContext.Operations.GetPaymentTypes()
                .First(item => item.Name.Equals("SchoolCard", StringComparison.OrdinalIgnoreCase));

            

            if (order.GetCustomer() != null)
            {
                // The child's card number is passed as the iikoCard credential, with
                // full-visibility search.
                var iikoCardAdditionalData = new Resto.Front.Api.Data.Payments.IikoCard51PaymentItemAdditionalData()
                {
                    Credential = cardNumber,
                    SearchScope = Resto.Front.Api.Data.Payments.IikoCard51SearchScope.FullVisibility
                };
                os.AddPaymentItem(iikoPaySum, iikoCardAdditionalData, paymentType, order, PluginContext.Credentials);
            }
        }

        public void Dispose()
        {
            subscription.Dispose();
        }
    }
}

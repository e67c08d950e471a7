/*
 * End-to-end checks of how the plug-in treats a child guest on an order. Each test starts the
 * local servers and a till, types commands through Till.Run, and then inspects the order's
 * external data, the saved photos and the printed output. The last test checks the pay sum and the
 * cancel and block flags of ChildPopapModel without any till.
 */
using System;
using System.IO;
using System.Linq;
using FrontHost;
using Plugin.App.Wpf.Models;
using Child = SchoolRestClients.Models.Child;
using Xunit;

namespace Plugin.Tests
{
    public class OrderTests
    {
        private const string CardBlocked = "error [SchoolPlugin]: Карта ученика заблокирована. Оплата iikoCard недоступна";

        [Fact]
        public void ChildOnOrderIsMarkedWarnedAndCanceledAtPaymentWhenPopupFails()
        {
            using (Till.Servers())
            using (var front = Till.Start())
            {
                front.Run("order", "add 120 Борщ", Till.Guest);

                Assert.Contains("11111111-1111-1111-1111-111111111111", front.Current.ExternalData["OrderExternalData"]);
                Assert.Single(Directory.GetFiles(Path.Combine(front.GetConfigsDirectoryPath(), "Images")));
                // The order is 120 and the test expects a child balance of 100, so 20 is left to
                // pay.
                Assert.Contains("error [SchoolPlugin]: 120 Баланс ученика 100 рублей. К доплате: 20 рублей", front.Output);

                // Paying is expected to end in OperationCanceledException, which Front prints as
                // canceled, with no payment recorded. Removing the guest must then clear the order
                // mark.
                front.Run("pay", "guest -");
                Assert.Contains("canceled", front.Output);
                Assert.Empty(front.Current.Payments);
                Assert.Empty(front.Current.ExternalData);
            }
        }

        [Fact]
        public void UnknownChildIsLoggedAndOrderMarkCleared()
        {
            using (Till.Servers())
            using (var front = Till.Start())
            {
                // The second guest id matches no child, so the school server answers 404. The mark
                // set for the first guest must go and the error must be logged.
                front.Run("order", Till.Guest, "guest 33333333-3333-3333-3333-333333333333");

                Assert.Empty(front.Current.ExternalData);
                Assert.Contains(front.Output, line => line.StartsWith("log error") && line.Contains("404"));
            }
        }

        [Fact]
        public void BlockedCardIsWarnedOnGuestScreenAndPaymentThatOpens()
        {
            using (Till.Servers())
            using (var front = Till.Start())
            {
                front.Run("order", "add 120 Борщ", "guest 22222222-2222-2222-2222-222222222222", "screen", "pay");

                // Three warnings are expected: on the guest change, on the screen command and on
                // pay. The payment screen still opens, and an empty payment list prints as
                // "оплаты: ".
                Assert.Equal(3, front.Output.Count(line => line == CardBlocked));
                Assert.DoesNotContain(front.Output, line => line.Contains("Баланс ученика"));
                Assert.Contains("оплаты: ", front.Output);
            }
        }

        [Fact]
        public void PopupPaysUpToBalanceUnlessOverdraftAndCancelsUnlessPayOrBlockIsChosen()
        {
            var order = new Order { ResultSum = 120 };

            // A balance of 100 pays 100 of the 120. A negative balance pays nothing unless
            // overdraft is on, and then the whole 120 goes to the card.
            Assert.Equal(100, new ChildPopapModel(new Child { Balance = 100 }, order).IikoPaySum);
            Assert.Equal(0, new ChildPopapModel(new Child { Balance = -30 }, order).IikoPaySum);
            Assert.Equal(120, new ChildPopapModel(new Child { Balance = -30, IsOverdraftEnabled = true }, order).IikoPaySum);

            // A model left untouched counts as canceled. Pay clears both flags, and BlockCard asks
            // for a block without canceling.
            var closed = new ChildPopapModel(new Child(), order);
            var paid = new ChildPopapModel(new Child(), order);
            var blocked = new ChildPopapModel(new Child(), order);
            paid.Pay();
            blocked.BlockCard();

            Assert.True(closed.IsCancel);
            Assert.False(paid.IsCancel || paid.IsNeedBlockCard);
            Assert.False(blocked.IsCancel);
            Assert.True(blocked.IsNeedBlockCard);
        }
    }
}

/*
 * Holds the dialog's child, order and outcome: IsCancel stays true unless Pay or BlockCard runs.
 */
using System;
using Resto.Front.Api.Data.Orders;
using SchoolRestClients.Models;

namespace Plugin.App.Wpf.Models
{
    public class ChildPopapModel
    {
        public ChildPopapModel(Child child, IOrder order)
        {
            Child = child;
            Order = order;
            // With overdraft the full sum is paid; otherwise the balance caps it and it never goes
            // below zero. A sum of 300 with balance 120 pays 120, and with balance -50 pays 0.
            IikoPaySum = child.IsOverdraftEnabled
                ? order.ResultSum
                : Math.Max(0, Math.Min(order.ResultSum, child.Balance));
        }

        public Child Child { get; }
        public IOrder Order { get; }
        public decimal IikoPaySum { get; }
        public bool IsCancel { get; private set; } = true;
        public bool IsNeedBlockCard { get; private set; }

        public void Pay()
        {
            IsCancel = false;
        }

        public void BlockCard()
        {
            IsNeedBlockCard = true;
            IsCancel = false;
        }
    }
}

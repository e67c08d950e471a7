/*
 * Creates the order send worker and pushes it, inside a CompositeDisposable, onto the caller's
 * stack, so disposing that entry also disposes the worker.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Plugin.App.Extensions;

namespace Plugin.App.Workers
{
    public static class Workers
    {
        public static void Initialize(Stack<IDisposable> subscriptions)
        {
            subscriptions.Push(new CompositeDisposable
            {
                new OrderSendWorker()
            });
        }
    }
}

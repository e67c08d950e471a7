/*
 * Runs the subclass's Elapsed on a timer, first one period after construction and then every
 * period, but only when isRun is true. Exceptions are logged with the worker name rather than left
 * to the timer. Dispose stops the timer and does nothing when no timer was made.
 */
using System;
using System.Threading;

namespace Plugin.App.Workers
{
    public abstract class BaseWorker : IDisposable
    {
        private readonly string name;
        private readonly Timer timer;

        protected BaseWorker(string name, TimeSpan period, bool isRun)
        {
            this.name = name;
            if (isRun)
                timer = new Timer(_ => TryElapsed(), null, period, period);
        }

        public abstract void Elapsed();

        private void TryElapsed()
        {
            try
            {
                Elapsed();
            }
            catch (Exception exception)
            {
                PluginContext.Logger.Error(exception, "{Worker:l}: {Message:l}", name, exception.Message);
            }
        }

        public void Dispose()
        {
            timer?.Dispose();
        }
    }
}

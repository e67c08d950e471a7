/*
 * Serilog sink that passes each rendered event to the front's own logger. Error keeps any
 * exception, Information goes to Info, and every other level, including Debug, Verbose and Fatal,
 * goes to Warn.
 */
using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.App.LogEventSinks
{
    public class IikoSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;

        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        public void Emit(LogEvent logEvent)
        {
            // The stored format provider, which may be null, controls how property values are
            // rendered.
            var message = logEvent.RenderMessage(_formatProvider);

            if (logEvent.Level == LogEventLevel.Error)
            {
                if (logEvent.Exception != null)
                    PluginContext.IikoLogger.Error(message, logEvent.Exception);
                else
                    PluginContext.IikoLogger.Error(message);
            }
            else if (logEvent.Level == LogEventLevel.Information)
                PluginContext.IikoLogger.Info(message);
            else
                PluginContext.IikoLogger.Warn(message);
        }
    }
}

/*
 * Start-up tests. Without the local servers, the plug-in still registers its single sync button
 * and reports the failed activity status. A directory with no config.xml makes Start throw.
 * Serilog calls on the plug-in logger reach Front's log at the matching level.
 */
using System;
using System.IO;
using System.Linq;
using FrontHost;
using Xunit;

namespace Plugin.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsFromConfigWithSyncButtonWhenSchoolServerIsDown()
        {
            using (var front = Till.Start())
            {
                Assert.Equal("Синхронизировать склады", front.Menu.Single().Caption);
                Assert.Contains("error [SchoolPlugin]: Ошибка при установке статуса активности плагина", front.Output);
            }
        }

        [Fact]
        public void DoesNotStartWithoutConfig()
        {
            // The path is never created, so config.xml cannot be found when Start builds
            // SchoolPlugin.
            var front = new Front(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            Assert.Throws<FileNotFoundException>(() => front.Start());
        }

        [Fact]
        public void SerilogEventsReachHostLogAtMappedLevel()
        {
            using (var front = Till.Start())
            {
                App.PluginContext.Logger.Information("сведения");
                App.PluginContext.Logger.Warning("предупреждение");
                App.PluginContext.Logger.Error(new InvalidOperationException(), "сбой");

                Assert.Contains("log info: сведения", front.Output);
                Assert.Contains("log warn: предупреждение", front.Output);
                Assert.Contains("log error: сбой (InvalidOperationException)", front.Output);
            }
        }
    }
}

using Android.Host;
using BusinessLibrary.WebService;
using System;
using System.IO;
using Xunit;

namespace Handterminal.Tests
{
    [CollectionDefinition("device")]
    public class DeviceCollection : ICollectionFixture<Device>
    {
    }

    /// <summary>
    /// One booted device for the app's jobs, against its own cloud server replacement: the
    /// app's context, its database and the current product are process-wide, as on a device.
    /// </summary>
    public sealed class Device : IDisposable
    {
        public Device()
        {
            Server = new CloudServer();
            ServiceFactory.Address = Server.ServiceAddress;
            string folder = Path.Combine(Path.GetTempPath(), "ts-device-" + Guid.NewGuid().ToString("N"));
            Host = new DeviceHost(folder, typeof(no.telsavia.handterminal.SplashScreenActivity).Assembly, "c0ffee00" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Host.Boot();
        }

        public CloudServer Server { get; }

        public DeviceHost Host { get; }

        /// <summary>One console command, as the launcher passes it; returns what it prints.</summary>
        public string Run(string command)
        {
            return Host.Execute(command);
        }

        /// <summary>Backs out to the main menu (a job's test starts there).</summary>
        public string ToMainMenu()
        {
            for (int i = 0; i < 10 && !(Host.TopActivity is no.telsavia.handterminal.MainMenuActivity && Run("screen").StartsWith("== MainMenuActivity")); i++)
                Run("key BACK");
            return Run("screen");
        }

        public void Dispose()
        {
            Host.Dispose();
            Server.Dispose();
        }
    }
}

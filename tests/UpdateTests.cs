/*
 * Checks the update tile. A second CloudServer offering version 2 briefly replaces the shared
 * server's address for two sync rounds. Afterwards the tile must be visible and a tap must install
 * that version. Once the downloaded update file is deleted, the tile must report that no update is
 * ready.
 */
using BusinessLibrary.Updater;
using BusinessLibrary.WebService;
using no.telsavia.handterminal.BackgroundService;
using System.Linq;
using Xunit;

namespace Handterminal.Tests
{
    [Collection("device")]
    public class UpdateTests
    {
        readonly Device device;

        public UpdateTests(Device device)
        {
            this.device = device;
        }

        [Fact]
        public void An_update_on_the_server_shows_the_update_tile_and_a_tap_installs_it()
        {
            device.ToMainMenu();
            // The shared address is kept so finally can restore it, even on failure, before the
            // second server is disposed.
            string address = ServiceFactory.Address;
            using (var server = new CloudServer(updateVersion: 2))
            {
                ServiceFactory.Address = server.ServiceAddress;
                try
                {
                    new MainSync().SyncAll();
                    // The two rounds are separated by a wait on the device.
                    device.Run("wait 1");
                    new MainSync().SyncAll();
                }
                finally
                {
                    ServiceFactory.Address = address;
                }
            }

            Assert.DoesNotContain("#btnMainUpdate [hidden]", device.Run("screen"));
            device.Run("tap btnMainUpdate");
            Assert.Contains("versionCode 2", device.Host.Installs.LastOrDefault());

            // Deleting the update file makes the next tap report that no update is ready.
            new Installer().DeleteUpdateFile();
            Assert.Contains("Oppdatering er ikke klar", device.Run("tap btnMainUpdate"));
            device.Run("press OK");
        }
    }
}

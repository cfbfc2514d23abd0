/*
 * Tests sync rounds on the shared device: a price changed on the server must reach the product
 * screen and the toolbar status, and a boot event must start a round.
 */
using no.telsavia.handterminal.BackgroundService;
using Xunit;

namespace Handterminal.Tests
{
    [Collection("device")]
    public class SyncTests
    {
        readonly Device device;

        public SyncTests(Device device)
        {
            this.device = device;
        }

        [Fact]
        public void A_price_changed_on_the_server_arrives_in_the_next_round_and_the_toolbar_shows_ok()
        {
            device.ToMainMenu();
            device.Server.Admin("product", "{\"DetailID\":1006,\"SalesPrice\":279.5}");
            // finally puts the price back and syncs, so later tests on the shared server see it
            // unchanged.
            try
            {
                new MainSync().SyncAll();

                Assert.Contains("[menu_syncstatus] OK", device.Run("screen"));
                device.Run("tap btnMainProductInfo");
                // The decimal price must show with a comma, as the app formats it.
                Assert.Contains("279,50", device.Run("scan 7071234500065"));
            }
            finally
            {
                device.Server.Admin("product", "{\"DetailID\":1006,\"SalesPrice\":299.0}");
                new MainSync().SyncAll();
            }
        }

        [Fact]
        public void Boot_completed_starts_a_sync_round()
        {
            // The round's own stamp, which it writes at any hour (it syncs only 08-20).
            var sync = BusinessLibrary.AndroidContext.GetInstance().SettingsCollection.Sync;
            device.ToMainMenu();
            // A stamp that can never match the pattern below, so a match proves the boot started a
            // new round that wrote the stamp.
            sync.LastSynchronized = "før oppstart";

            device.Run("boot");
            device.Run("wait 2");

            // The stamp is day, month and year in two digits each plus hour and minute, followed
            // by the round's state word.
            Assert.Matches(@"^\d\d\.\d\d\.\d\d \d\d:\d\d (Full|Pågår)$", sync.LastSynchronized);
        }
    }
}

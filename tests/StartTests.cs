using Xunit;

namespace Handterminal.Tests
{
    [Collection("device")]
    public class StartTests
    {
        readonly Device device;

        public StartTests(Device device)
        {
            this.device = device;
        }

        [Fact]
        public void The_product_tile_then_a_scan_shows_the_product()
        {
            device.ToMainMenu();
            new no.telsavia.handterminal.BackgroundService.MainSync().SyncAll();

            device.Run("tap btnMainProductInfo");
            string screen = device.Run("scan 7071234500027");

            Assert.Contains("Blomstergjødsel 1 l", screen);
        }
    }
}

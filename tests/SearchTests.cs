/*
 * Searches by text from the product info screen and checks that choosing a result makes it the
 * product shown.
 */
using no.telsavia.handterminal.BackgroundService;
using Xunit;

namespace Handterminal.Tests
{
    [Collection("device")]
    public class SearchTests
    {
        readonly Device device;

        public SearchTests(Device device)
        {
            this.device = device;
        }

        [Fact]
        public void A_search_result_becomes_the_product_on_screen()
        {
            device.ToMainMenu();
            new MainSync().SyncAll();
            device.Run("tap btnMainProductInfo");
            device.Run("scan 7071234500027");
            device.Run("menu menu_search");
            device.Run("type product_search_dialog_edit_searchtext rund spade");
            device.Run("tap product_search_dialog_button_search");

            // The results appear only after waiting, and tapping the first one fills the product
            // screen with that item.
            Assert.Contains("Spade rund", device.Run("wait 1"));
            Assert.Contains("Artikkelnavn | Spade rund", device.Run("tap product_search_dialog_listview_result 0"));
        }
    }
}

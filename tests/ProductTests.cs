/*
 * Tests the product info screen: unknown barcodes, the property list and campaign box, printing,
 * property and barcode editing, and campaign creation. xUnit builds a new instance for each test,
 * so the constructor backs out to the menu, syncs and opens product info before every test.
 * ServerGot uploads the waiting transactions and looks for one exact ActionID and ActionValues
 * pair. It searches everything the server has received, not only this test's rows.
 */
using no.telsavia.handterminal.BackgroundService;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Handterminal.Tests
{
    [Collection("device")]
    public class ProductTests
    {
        readonly Device device;

        public ProductTests(Device device)
        {
            this.device = device;
            // The constructor runs before each test, so each test starts on the product info
            // screen.
            device.ToMainMenu();
            new MainSync().SyncAll();
            device.Run("tap btnMainProductInfo");
        }

        /// <summary>Uploads the waiting transactions and tells whether the server got this one.</summary>
        bool ServerGot(string action, string values)
        {
            new MainSync().SyncAll();
            // Any is true only when both ActionID and ActionValues match as whole strings.
            return JsonDocument.Parse(device.Server.Received()).RootElement.GetProperty("Transactions").EnumerateArray()
                .Any(t => t.GetProperty("ActionID").GetString() == action && t.GetProperty("ActionValues").GetString() == values);
        }

        [Fact]
        public void An_unknown_barcode_shows_the_message_until_ok()
        {
            Assert.Contains("Fant ikke produkt med strekkode 999000111", device.Run("scan 999000111"));
            Assert.Contains("Fant ikke produkt med strekkode 999000222", device.Run("scan 999000222"));
            // A second unknown scan replaces the message, and one OK is enough to return to the
            // screen.
            Assert.StartsWith("== ProductInfoActivity", device.Run("press OK"));
        }

        [Fact]
        public void A_product_shows_its_properties_and_a_campaign_box_that_toggles()
        {
            string screen = device.Run("scan 7071234500010");
            Assert.Contains("Utpris | 89,90", screen);
            Assert.Contains("3 for 2 på plantejord 50 l", screen);
            // Tapping the campaign box must show the campaign's name.
            Assert.Contains("Jordkampanje", device.Run("tap campaignButton"));
        }

        [Fact]
        public void Print_creates_the_job_for_the_product_on_screen()
        {
            device.Run("scan 7071234500027");
            // The print job goes to the product on screen, the last one scanned, so the row names
            // 1003.
            device.Run("scan 7071234500034");
            device.Run("tap action_print");
            device.Run("tap dialog_print_prisetikett");
            device.Run("press OK");

            Assert.True(ServerGot("Utskrift", "1003;2;1"));
        }

        [Fact]
        public void Edit_property_changes_the_main_group()
        {
            device.Run("scan 7071234500058");
            device.Run("tap productInfoListView 3");
            device.Run("tap action_editproperty");
            // Typing "." into the value must not crash the screen; the value is then cancelled.
            Assert.DoesNotContain("krasjet", device.Run("type etPropertyValue ."));
            device.Run("tap btnCancel");
            device.Run("tap productInfoListView 9");
            device.Run("tap action_editproperty");
            // Waits before choosing from the spinner.
            device.Run("wait 1");
            device.Run("select spPropertyValue 3");

            Assert.Contains("Hovedgruppe | Diverse", device.Run("press OK"));
            // Choosing index 3 sets the main group to Diverse, both on screen and in the uploaded
            // change row.
            Assert.True(ServerGot("Endring", "1005;Maingroup;Diverse"));
        }

        [Fact]
        public void Edit_barcodes_adds_a_scanned_barcode_and_deletes_it()
        {
            device.Run("scan 7071234500065");
            device.Run("tap action_editbarcode");
            // Keeps only the list rows (lines starting "  [") so an index in this array matches
            // the list view's index.
            string[] rows = device.Run("scan 5550001112").Split('\n').Where(l => l.StartsWith("  [")).ToArray();
            // FindIndex gives -1 when no row ends with the scanned barcode.
            int row = System.Array.FindIndex(rows, l => l.EndsWith("5550001112"));
            device.Run("tap editbarcode_barcodeListView " + row);
            device.Run("tap editBarcode_deletBtn");

            Assert.DoesNotContain("5550001112", device.Run("press Slett"));
            Assert.StartsWith("== ProductInfoActivity", device.Run("tap editBarcode_OKBtn"));
            // After deleting and closing, the removed barcode no longer finds the product.
            Assert.Contains("Fant ikke produkt med strekkode 5550001112", device.Run("scan 5550001112"));
            Assert.True(ServerGot("StrekkodeSlett", "1006;5550001112"));
        }

        [Fact]
        public void Campaign_creates_the_offer_for_the_product_on_screen()
        {
            device.Run("scan 7071234500065");
            device.Run("tap action_campaign");
            device.Run("type etNewPrice 149");

            Assert.Contains("Kampanjelinje er opprettet", device.Run("tap btnChangeCampaign"));
            // The new price 149 must reach the server in a row for product 1006.
            Assert.True(ServerGot("Kampanje", "1006;0;149"));
        }
    }
}

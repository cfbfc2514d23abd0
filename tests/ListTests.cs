/*
 * Drives the list screens (stock taking, basket, purchase order, selection and campaign) through
 * console commands on the shared device, then checks the transaction rows a sync round uploaded to
 * the server. LastGroup syncs and takes every received row whose ActionID starts with the list's
 * id, plus an optional deleted-line id. It orders them by ExternalID and keeps only the group of
 * the latest end row. Rows from earlier runs of the same list stay on the server, so each
 * assertion sees only the run just finished. Every test backs out to the main menu and syncs
 * before opening a list.
 */
using Newtonsoft.Json.Linq;
using no.telsavia.handterminal.BackgroundService;
using System.Linq;
using Xunit;

namespace Handterminal.Tests
{
    /// <summary>
    /// Joining the "device" collection gives every test class the same Device instance, and xUnit
    /// runs tests in one collection one after another, never in parallel.
    /// </summary>
    [Collection("device")]
    public class ListTests
    {
        readonly Device device;

        public ListTests(Device device)
        {
            this.device = device;
        }

        /// <summary>
        /// After a sync round: "ActionID ActionValues" of the rows the server holds in the group
        /// of the list's last end, in the device's order, joined by "|"; deleted lines when asked.
        /// </summary>
        string LastGroup(string id, string deleted = null)
        {
            // Uploads the waiting transactions first, so Received already holds the rows this test
            // created.
            new MainSync().SyncAll();
            // StartsWith(id) also matches the list's "Start" and "Slutt" rows; the deleted-line id
            // must match exactly.
            var rows = JObject.Parse(device.Server.Received())["Transactions"]
                .Where(t => ((string)t["ActionID"]).StartsWith(id) || (string)t["ActionID"] == deleted).OrderBy(t => (int)t["ExternalID"]).ToList();
            // Last throws when no end row exists for the id, so a list that never finished fails
            // the test here.
            int group = (int)rows.Last(t => (string)t["ActionID"] == id + "Slutt")["GroupID"];
            // Rows without a GroupID read as null and drop out. For example, if the last
            // TellingSlutt has group 7, only group-7 rows are joined, giving "TellingStart
            // …|Telling 1002;12|…".
            return string.Join("|", rows.Where(t => (int?)t["GroupID"] == group).Select(t => t["ActionID"] + " " + t["ActionValues"]));
        }

        [Fact]
        public void Stock_taking_counts_shows_deletes_resumes_and_finishes_with_a_comment()
        {
            device.ToMainMenu();
            new MainSync().SyncAll();
            // Both digit keys come before the scan, so the next scanned product is counted 12, as
            // the expected "Telling 1002;12" row shows.
            device.Run("tap btnMainStockTaking");
            device.Run("key 1");
            device.Run("key 2");
            string screen = device.Run("scan 7071234500027");
            Assert.Contains("\"69,00\"", screen);
            Assert.Contains("\"Hagegrossisten AS / HG-2101\"", screen);
            // The expected "1005;2,5" means the second "." does not add another decimal separator.
            foreach (string key in new[] { "2", ".", ".", "5" })
                device.Run("key " + key);
            device.Run("scan 7071234500058");
            // Counted as 1 and deleted below, so it must show up as the "Slettet 1006;1" row in
            // the same group.
            device.Run("scan 7071234500065");
            // An unknown barcode opens a message dialog, and OK closes it before the list is used
            // again.
            Assert.Contains("Fant ikke produkt", device.Run("scan 999999"));
            device.Run("press OK");
            // Index 2 is the first product scanned, and index 0 is the last one, which is the one
            // deleted. The expected rows therefore mean the list shows the newest line first.
            device.Run("tap listView 2");
            Assert.Contains("\"Blomstergjødsel 1 l\"", device.Run("menu menuHistoryShow"));
            device.Run("tap listView 0");
            device.Run("menu menuHistoryDelete");
            device.Run("press Ja");
            device.Run("key BACK");
            // Reopening the tile finds the unfinished count and reports the two lines left after
            // the delete.
            Assert.Contains("(2 linjer)", device.Run("tap btnMainStockTaking"));
            device.Run("key ENTER");
            // The typed comment ends up first in the end row, followed by the line count 2.
            device.Run("type inputdialog_text Uke 51");
            device.Run("press OK");

            Assert.Matches(@"^TellingStart [^|]+\|Telling 1002;12\|Telling 1005;2,5\|Slettet 1006;1\|TellingSlutt Uke 51;2;[^|]+$", LastGroup("Telling", "Slettet"));
        }

        [Fact]
        public void Basket_purchase_order_and_selection_send_their_own_ids()
        {
            // Each pair links a menu tile to the ActionID prefix its list sends.
            var lists = new[] { ("btnMainShoppingBasket", "Kasse"), ("btnMainPurchaseOrder", "Bestilling"), ("btnMainSmartSelection", "Smartutvalg") };
            device.ToMainMenu();
            new MainSync().SyncAll();
            // Each list gets one scan of the same product at the default quantity 1 and is
            // submitted with the comment "ferdig".
            foreach (var (tile, id) in lists)
            {
                device.Run("tap " + tile);
                device.Run("scan 7071234500027");
                device.Run("tap btnSubmitOrder");
                device.Run("type inputdialog_text ferdig");
                device.Run("press OK");
            }

            // Checked only after all three lists are done. Each LastGroup call runs its own sync
            // round and looks at its own id's latest group.
            foreach (var (tile, id) in lists)
                Assert.Matches($@"^{id}Start [^|]+\|{id} 1002;1\|{id}Slutt ferdig;1;[^|]+$", LastGroup(id));
        }

        [Fact]
        public void Campaign_lines_carry_the_offer_and_the_end_carries_name_and_dates()
        {
            device.ToMainMenu();
            new MainSync().SyncAll();
            device.Run("tap btnMainCampaign");
            // The list refuses scans until an offer is set.
            Assert.Contains("Du må sette et tilbud først", device.Run("scan 7071234500027"));
            device.Run("tap btnBaseList");
            device.Run("tap rbPercent");
            device.Run("type etNewPrice 20");
            // After the extra key the field must still read "20 %".
            Assert.Contains("#etNewPrice \"20 %\"", device.Run("key 5"));
            device.Run("tap btnChangeCampaign");
            device.Run("key 7");
            // The scanned product takes the percent offer as its list amount, and it becomes the
            // "Kampanje 1005;20 %" row.
            Assert.Contains("#tvBaseListAmount \"20 %\"", device.Run("scan 7071234500058"));
            device.Run("tap btnSubmitOrder");
            // Cancelling the submit reports that the campaign was not completed. Submitting again
            // then opens the name and date fields.
            Assert.Contains("Kampanjen ble ikke fullført", device.Run("tap btnCancelCampaign"));
            device.Run("tap btnSubmitOrder");
            device.Run("type etCampaignName Julesalg");
            device.Run("tap etCampaignStartdate");
            device.Run("date dpDateWplaceholder 2026-12-20");
            device.Run("tap btnOK");
            device.Run("tap etCampaignEnddate");
            device.Run("date dpDateWplaceholder 2026-12-31");
            device.Run("tap btnOK");
            device.Run("tap btnSubmitCampaign");

            // The end row carries the campaign name and both picker dates, written day.month.year
            // with dots.
            Assert.Matches(@"^KampanjeStart [^|]+\|Kampanje 1005;20 %\|KampanjeSlutt Julesalg;20\.12\.2026;31\.12\.2026$", LastGroup("Kampanje"));
        }
    }
}

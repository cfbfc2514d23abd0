/*
 * Checks the main menu on the shared device: startup registration, tile navigation, a block set
 * from the server, the About dialog, and two flows that end the app. Those two flows (database
 * reset and leaving the app) run through RunLauncher, which starts a separate launcher process on
 * a device folder of its own. The shared device is left untouched by them. Server-side effects are
 * read from Received after a MainSync round.
 */
using BusinessLibrary;
using BusinessLibrary.Transactions;
using no.telsavia.handterminal.BackgroundService;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Handterminal.Tests
{
    [Collection("device")]
    public class MenuTests
    {
        readonly Device device;

        public MenuTests(Device device)
        {
            this.device = device;
        }

        /// <summary>
        /// Reads the device ID the app stored at registration, so assertions can compare it with
        /// what the server and About show.
        /// </summary>
        int DeviceID => AndroidContext.GetInstance().GetDeviceID(null).Value;

        [Fact]
        public void Startup_registers_the_device_by_its_Android_ID_and_opens_the_menu()
        {
            Assert.StartsWith("== MainMenuActivity: Handterminal", device.ToMainMenu());
            new MainSync().SyncAll();

            // Single throws unless exactly one server device has this host's Android ID as
            // HardwareID, so a double registration also fails.
            var devices = JsonDocument.Parse(device.Server.Received()).RootElement.GetProperty("Devices").EnumerateArray();
            var registered = devices.Single(d => d.GetProperty("HardwareID").GetString() == device.Host.AndroidId);
            // The ID the server gave that record must be the ID the app keeps.
            Assert.Equal(registered.GetProperty("ID").GetInt32(), DeviceID);
            Assert.Equal(101, AndroidContext.GetInstance().Device.GetDevice().ChainStoreID);
            Assert.True(CloudIds.IsRead);
        }

        [Fact]
        public void Each_tile_opens_its_screen_and_a_scan_on_the_menu_opens_the_product()
        {
            device.ToMainMenu();
            new MainSync().SyncAll();
            Assert.Contains("Blomstergjødsel 1 l", device.Run("scan 7071234500027"));
            device.ToMainMenu();
            // An unknown barcode on the menu opens a dialog over the menu instead of the product
            // screen, and OK closes it.
            Assert.StartsWith("== Dialog (over MainMenuActivity)", device.Run("scan 999000333"));
            device.Run("press OK");

            foreach (var (tile, screen) in new[] { ("btnMainProductInfo", "ProductInfoActivity"), ("btnMainStockTaking", "StocktakingActivity"),
                ("btnMainShoppingBasket", "QueBustingActivity"), ("btnMainPurchaseOrder", "PurchaseOrderActivity"), ("btnMainCampaign", "CampaignActivity"),
                ("btnMainSmartSelection", "SelectionActivity"), ("btnMainComplaint", "ComplimentaryActivity") })
            {
                // Each tile leaves the menu, so the loop backs out again before tapping the next
                // one.
                device.ToMainMenu();
                Assert.StartsWith("== " + screen, device.Run("tap " + tile));
            }
            device.ToMainMenu();
            // About opens a dialog, not an activity, and is closed through its own close control.
            Assert.StartsWith("== Dialog: Enhetsinfo", device.Run("tap btnMainAbout"));
            device.Run("tap layoutremote_info_close");
        }

        [Fact]
        public void A_blocked_terminal_leaves_only_About_until_the_server_lifts_the_block()
        {
            device.ToMainMenu();
            // The block is lifted in finally even when an assertion fails, because the device and
            // server are shared with later tests.
            try
            {
                // A non-empty BlockedState blocks the device; the empty string below lifts it.
                device.Server.Admin("device", "{\"ID\":" + DeviceID + ",\"BlockedState\":\"Sperret av kontoret\"}");
                new MainSync().SyncAll();
                Assert.Contains("Sperret av kontoret", device.Run("screen"));
                // Dismissing the block message returns to the menu, where every tile but About
                // must be disabled. About still shows the block text.
                string menu = device.Run("press OK");
                Assert.Contains("#btnMainComplaint [disabled]", menu);
                Assert.Contains("(complaintdisabled)", menu);
                Assert.DoesNotContain("#btnMainAbout [disabled]", menu);
                Assert.Contains("Sperret av kontoret", device.Run("tap btnMainAbout"));
                device.Run("press OK");
            }
            finally
            {
                device.Server.Admin("device", "{\"ID\":" + DeviceID + ",\"BlockedState\":\"\"}");
                new MainSync().SyncAll();
            }
            // After the lifting round, no tile may stay disabled.
            Assert.DoesNotContain("[disabled]", device.Run("screen"));
        }

        [Fact]
        public void About_keeps_a_new_unit_name_that_the_next_sync_uploads()
        {
            device.ToMainMenu();
            string about = device.Run("tap btnMainAbout");
            Assert.Contains("#layoutremote_info_store \"Demo Hagesenter Sentrum\"", about);
            Assert.Contains("#layoutremote_info_deviceid \"" + DeviceID + "\"", about);
            // The new unit name is typed into About and uploaded by a sync round. The server must
            // then hold it as Alias.
            device.Run("type layoutremote_info_unitname Lager 9");
            Assert.Contains("Toast: Synkronisering startet", device.Run("press Synkroniser innstillinger"));
            device.Run("tap layoutremote_info_close");
            new MainSync().SyncAll();

            // The text match relies on the server writing a space after the colon.
            Assert.Contains("\"Alias\": \"Lager 9\"", device.Server.Received());
        }

        /// <summary>Runs the commands in the launcher as a child process on a device folder of its own.</summary>
        string RunLauncher(string folder, string commands)
        {
            // The launcher path is taken from the test output folder. Four levels up is the root;
            // below it the path ends in the same last two folder names as the test output.
            var output = new DirectoryInfo(AppContext.BaseDirectory);
            string launcher = Path.Combine(output.Parent.Parent.Parent.Parent.FullName, "stubs", "Launcher", "bin", output.Parent.Name, output.Name, "Launcher.dll");
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            foreach (string arg in new[] { launcher, "--device", folder, "--server", device.Server.Url })
                start.ArgumentList.Add(arg);
            using var process = Process.Start(start);
            // Reading starts before any input is written, so the child cannot stall on a full
            // output pipe while the test is still writing.
            var text = process.StandardOutput.ReadToEndAsync();
            process.StandardInput.Write(commands);
            // Closing standard input marks the end of the command script for the launcher.
            process.StandardInput.Close();
            // Waits at most 120000 ms (two minutes). A launcher that has not exited by then fails
            // the test instead of blocking the run.
            Assert.True(process.WaitForExit(120000));
            return text.Result;
        }

        /// <summary>The reset ends the process, so it runs in the launcher as a child process.</summary>
        [Fact]
        public void Deleting_the_database_asks_for_the_control_word_then_restarts()
        {
            // A fresh temp folder per run keeps the reset away from the shared device's database;
            // the folder is deleted at the end.
            string folder = Path.Combine(Path.GetTempPath(), "ts-reset-" + Guid.NewGuid().ToString("N"));
            // The script opens About, asks to reset and confirms, then types two control words in
            // turn before confirming and quitting.
            string text = RunLauncher(folder, "tap btnMainAbout\npress Nullstill database\npress Ja\ntype msgTxt Null\ntap button_ok\ntype msgTxt still\ntap button_ok\npress Ja\nquit\n");

            Assert.Contains("Kontrollord stemmer ikke", text);
            // The restart is an RTC alarm 1000 ms ahead that opens SplashScreenActivity.
            Assert.Contains("Alarm satt (Rtc, 1000 ms): aktivitet SplashScreenActivity", text);
            // The database file under the folder's sdcard/DCIM must be gone.
            Assert.False(File.Exists(Path.Combine(folder, "sdcard", "DCIM", "ts_handterminal.db")));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void A_second_back_on_the_menu_leaves_the_app_and_releases_its_receivers()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ts-exit-" + Guid.NewGuid().ToString("N"));
            // The first BACK alone must not close the app; the second one leaves it.
            string text = RunLauncher(folder, "key BACK\nkey BACK\nquit\n");

            Assert.Contains("(Appen har ingen aktivitet igjen)", text);
            // The output must show no leaked receiver, so every receiver was unregistered on exit.
            Assert.DoesNotContain("leaked IntentReceiver", text);
            Directory.Delete(folder, true);
        }
    }
}

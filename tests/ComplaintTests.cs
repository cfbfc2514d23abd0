/*
 * Walks one store complaint through the app's screens on the shared device, using the console
 * commands the host accepts. It syncs, scans a product, and enters a reason and a memo. It then
 * takes a picture and checks the saved image, and finally reads the summary screen before sending.
 * Each step's output is the screen text, which the assertions search for control names and values.
 */
using Android.Graphics;
using no.telsavia.handterminal.BackgroundService;
using System.IO;
using System.Linq;
using Xunit;

namespace Handterminal.Tests
{
    [Collection("device")]
    public class ComplaintTests
    {
        readonly Device device;

        public ComplaintTests(Device device)
        {
            this.device = device;
        }

        [Fact]
        public void A_complaint_for_the_scanned_product_goes_from_reason_to_a_sent_summary()
        {
            device.ToMainMenu();
            // Syncing first brings the products in, so the scan below can resolve the barcode.
            new MainSync().SyncAll();
            device.Run("scan 7071234500027");
            device.ToMainMenu();
            device.Run("tap btnMainComplaint");
            device.Run("tap btnStoreComplaint");
            device.Run("type etPrinterMemo Knust ved levering");
            device.Run("tap btnBackMemo");
            Assert.Contains("#lvPictureTaken (1 rader)", device.Run("tap btnTakePicture"));
            // The newest file in the camera folder is taken to be the picture just taken.
            var picture = new DirectoryInfo(Path.Combine(device.Host.ExternalStorage, "DCIM", "Camera")).GetFiles().OrderBy(f => f.LastWriteTimeUtc).Last();
            // The test expects the saved picture to be 200 pixels wide.
            Assert.Equal(200, BitmapFactory.DecodeFile(picture.FullName).Width);
            device.Run("tap btnBackPicture");

            // Each summary field shows up in the screen text as the control name followed by its
            // quoted value.
            string summary = device.Run("tap common_amount_input_btn_update");
            Assert.Contains("_product_name \"10020\"", summary);
            Assert.Contains("_supplier_name \"Hagegrossisten AS/HG-2101\"", summary);
            Assert.Contains("_reason \"Ødelagt i butikk\"", summary);
            Assert.Contains("_memo \"Knust ved levering\"", summary);
            Assert.Contains("_pictute \"Ja\"", summary);
            Assert.Contains("_amount \"1\"", summary);
            Assert.Contains("Reklamasjon er sendt", device.Run("press Send"));
            // After the confirmation the app should land on the screen with btnCustomerComplaint.
            Assert.Contains("#btnCustomerComplaint", device.Run("press OK"));
            device.ToMainMenu();
        }
    }
}

/*
 * Mirrors cloud barcode rows into the local barcode table, asking for at most 500 rows after the
 * stored barcode rowversion. The stored rowversion advances only after the whole page is written,
 * so a page that fails partway is requested again from the old rowversion on the next run. The
 * rows written before the failure stay. Rows are matched on BarcodeFormatted and updated in place,
 * or else inserted, and the Deleted flag is copied instead of removing rows.
 */
using BusinessLibrary;
using BusinessLibrary.Settings;
using DTOLibrary;
using RetailLinkWebService.Models.V6;
using System;

namespace no.telsavia.handterminal.BackgroundService
{
    public class BarcodeSync : BaseSync
    {
        public const string SYNCSTATUS_BOOLEAN = "BarcodeSync_IsOK";
        public const string SYNCSTATUS_ERROR_STRING = "BarcodeSync_Message";
        const int MAX_ROWS = 500;


        public BarcodeSync(AndroidContext context, int? deviceID)
            : base(context, deviceID, false)
        {

        }

        protected override bool Synchronize()
        {
            byte[] lastSync = context.SettingsCollection.Sync.LastBarcodeRowversion;
            if (lastSync == null)
                lastSync = new byte[1];

            var cloudService = CreateCloudService(); 
            CloudBarcodeModel_V6[] cloudBarcodes = cloudService.GetUnsyncedBarCodes((int)deviceID, lastSync, MAX_ROWS);
            if (cloudBarcodes == null)
                return false;

            CloudBarcodeModel_V6 cloudBarcodeModel_v6 = null;
            try
            {
                // rowsCount is a base field, and setting it before the loop means it holds the
                // page size even if a row then fails.
                rowsCount = cloudBarcodes.Length;
                byte[] newLastSync = null;
                foreach (CloudBarcodeModel_V6 cloudBarcode in cloudBarcodes)
                {
                    // After the loop this holds the rowversion of the last row in the array, and
                    // on an empty page it stays null.
                    newLastSync = cloudBarcode.RowVersion;
                    cloudBarcodeModel_v6 = cloudBarcode;

                    HandterminalBarcodeDTO dto = context.Barcodes.GetFromFormattedBarcode(cloudBarcode.BarcodeFormatted);
                    if (dto == null)
                        context.Barcodes.Insert(ToDTO(cloudBarcode, new HandterminalBarcodeDTO()));
                    else
                    {
                        dto = ToDTO(cloudBarcode, dto);
                        context.Barcodes.Update(dto);
                    }
                }

                if (ShouldUpdate(newLastSync, context.SettingsCollection.Sync.LastBarcodeRowversion))
                    context.SettingsCollection.Sync.LastBarcodeRowversion = newLastSync;

                // A full page returns true: 500 rows give true and 499 give false.
                return rowsCount >= MAX_ROWS;
            }
            catch (Exception exp)
            {
                // DetailID shows "0" when the failure comes before any row is reached.
                throw new Exception("Time: " + DateTime.Now + " => Error in update of barcode => DetailID: " + (cloudBarcodeModel_v6?.DetailID.ToString() ?? "0") +
                    " => Barcode: " + cloudBarcodeModel_v6?.Barcode?.ToString(), exp);
            }

        }

        private HandterminalBarcodeDTO ToDTO(CloudBarcodeModel_V6 cloudBarcode, HandterminalBarcodeDTO dto)
        {
            dto.Barcode = cloudBarcode.Barcode;
            dto.BarcodeFormatted = cloudBarcode.BarcodeFormatted;
            dto.DetailID = cloudBarcode.DetailID;
            dto.Deleted = cloudBarcode.Deleted;
            return dto;
        }
    }
}

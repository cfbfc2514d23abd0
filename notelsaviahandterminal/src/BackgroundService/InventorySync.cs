/*
 * Writes cloud stock amounts into the InStock field of matching local products, asking for at most
 * 500 rows after the stored inventory rowversion. Only products already present locally are
 * touched, and rows for unknown product detail IDs are skipped but still count toward the new
 * rowversion. The rowversion is saved only after the whole page succeeds. A full page returns
 * true.
 */
using BusinessLibrary;
using BusinessLibrary.Settings;
using RetailLinkWebService.Models.V6;
using System;
using System.Linq;



namespace no.telsavia.handterminal.BackgroundService
{
    public class InventorySync : BaseSync
    {
        const int MAX_ROWS = 500;

        public InventorySync(AndroidContext context, int? deviceID)
            : base(context, deviceID, false)
        {

        }

        protected override bool Synchronize()
        {
            byte[] lastUpdated = context.SettingsCollection.Sync.LastInventoryRowVersion;

            if (lastUpdated == null)
                lastUpdated = new byte[1];

            var cloudService = CreateCloudService();
            CloudInventoryModel_V6[] inventory = cloudService.GetUnsyncedInventory((int)deviceID, lastUpdated, MAX_ROWS);

            DTOLibrary.SimpleProduct simpleProduct = null;
            try
            {
                rowsCount = inventory.Count();

                byte[] newLastUpdated = null;

                foreach (CloudInventoryModel_V6 inv in inventory)
                {
                    newLastUpdated = inv.Rowversion;

                    simpleProduct = context.Product.GetFromDetailID(inv.ProductDetailID);
                    if (simpleProduct != null)
                    {
                        simpleProduct.InStock = inv.Amount;
                        simpleProduct.LastSyncronized = DateTime.Now.ToString();
                        context.Product.Update(simpleProduct);
                    }
                }

                if (ShouldUpdate(newLastUpdated, context.SettingsCollection.Sync.LastInventoryRowVersion))
                    context.SettingsCollection.Sync.LastInventoryRowVersion = newLastUpdated;

                return rowsCount >= MAX_ROWS;
            }
            catch (Exception exp)
            {
                // The DetailID shown comes from the latest lookup, and it is blank if that lookup
                // found nothing or no row was reached.
                throw new Exception("Time: " + DateTime.Now + " => Error in Inventory update => DetailID: " + simpleProduct?.DetailID, exp);
            }
        }
    }
}

/*
 * Upserts cloud products into the local product table by DetailID, asking for at most 500 rows
 * after the stored product rowversion. Every mapped field is overwritten from the cloud row, and
 * LastSyncronized is stamped with the local time. The stored rowversion moves to the last row's
 * value only after the whole page is written. A failure partway therefore leaves the rowversion
 * where it was, while the rows written before it stay. A full page returns true.
 */
using BusinessLibrary;
using BusinessLibrary.Settings;
using DTOLibrary;
using RetailLinkWebService.Models.V6;
using System;
using System.Linq;



namespace no.telsavia.handterminal.BackgroundService
{
    public class ProductSync : BaseSync
    {
        const int MAX_ROWS = 500;

        public ProductSync(AndroidContext context, int? deviceID)
            : base(context, deviceID, false)
        {
        }

        protected override bool Synchronize()
        {
            byte[] lastUpdated = context.SettingsCollection.Sync.LastProductRowversion;

            if (lastUpdated == null)
                lastUpdated = new byte[1];

            var cloudService = CreateCloudService();
            CloudProductModel_V6[] products = cloudService.GetUnsyncedProducts((int)deviceID, lastUpdated, MAX_ROWS);

            SimpleProduct simpleProduct = null;

            try
            {
                rowsCount = products.Count();

                byte[] newLastUpdated = null;

                foreach (CloudProductModel_V6 product in products)
                {
                    // This is reset for each row, so an insert is chosen only when this row's
                    // DetailID has no local product.
                    bool newProduct = false;
                    newLastUpdated = product.Rowversion;

                    simpleProduct = context.Product.GetFromDetailID(product.DetailID);
                    if (simpleProduct == null)
                    {
                        newProduct = true;
                        simpleProduct = new SimpleProduct();
                    }

                    MapToSimpleProduct(product, simpleProduct);

                    if (newProduct)
                        context.Product.Insert(simpleProduct);
                    else
                        context.Product.Update(simpleProduct);
                }

                if (ShouldUpdate(newLastUpdated, context.SettingsCollection.Sync.LastProductRowversion))
                    context.SettingsCollection.Sync.LastProductRowversion = newLastUpdated;

                return rowsCount >= MAX_ROWS;
            }
            catch (Exception exp)
            {
                // DetailID names the product in hand when the failure happened. It can be blank,
                // or the new product's default, if the failure came before mapping.
                throw new Exception("Time: " + DateTime.Now + " => Error in ProductUpdate => DetailID: " + simpleProduct?.DetailID, exp);
            }
        }


        /// <summary>
        /// Copies the fields onto the given instance in place, so an existing product keeps any
        /// field this method does not set.
        /// </summary>
        private void MapToSimpleProduct(CloudProductModel_V6 product, SimpleProduct simpleProduct)
        {
            simpleProduct.DetailID = product.DetailID;
            simpleProduct.MaingroupNo = product.MaingroupNo;
            simpleProduct.Maingroup = product.Maingroup;
            simpleProduct.Subgroup = product.Subgropup;
            simpleProduct.SubgroupNo = product.SubgroupNo;
            // Null names become empty strings.
            simpleProduct.Name2 = product.Name2 ?? "";
            simpleProduct.Name = product.Name ?? "";
            simpleProduct.SalesPrice = product.SalesPrice;
            simpleProduct.SupplierNo = product.SupplierNo;
            simpleProduct.SupplierName = product.Supplier;
            simpleProduct.SupplierProductNo = product.SupplierProductNo;
            simpleProduct.Cost = product.Cost;
            simpleProduct.InPrice = product.InPrice;
            simpleProduct.MinStock = product.MinStock;
            simpleProduct.MaxStock = product.MaxStock;
            simpleProduct.StorageNo = product.Storage;
            simpleProduct.StorageName = product.StorageName;
            simpleProduct.StorageLocation = product.StorageLocation;
            simpleProduct.Location = product.Location;
            // This is three-state text: null gives "", false gives "Nei" and true gives "Ja".
            // Inactive and Expired below follow the same rule.
            simpleProduct.Deleted = product.Deleted != null ? (false == product.Deleted) ? "Nei" : "Ja" : "";
            simpleProduct.VatPercent = product.VatPercent;
            simpleProduct.Inactive = product.Inactive != null ? (false == product.Inactive) ? "Nei" : "Ja" : "";
            simpleProduct.Expired = product.Expired != null ? (false == product.Expired) ? "Nei" : "Ja" : "";
            simpleProduct.Description = product.Description;
            simpleProduct.ProductNo = product.ProductNo;
            simpleProduct.LastSyncronized = DateTime.Now.ToString();
            // There are only two states here: null and false both give "Nei", and true gives "Ja".
            simpleProduct.IsNoDiscountProduct = product.IsNoDiscountProduct != null && false != product.IsNoDiscountProduct ? "Ja" : "Nei";
            // A missing indicative price is stored as 0.
            simpleProduct.IndicativePrice = product.IndicativePrice ?? 0m;
        }
    }
}

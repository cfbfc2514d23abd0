/*
 * Reads and writes product rows through a SQLite connection, converting between stored product
 * entities and product DTOs. The main group, sub group and supplier lookups each read their table
 * once into a dictionary keyed by number and reuse it for the life of the instance. The
 * number-from-name lookups search those dictionaries, so each depends on its list method having
 * run first. Search chains one filter per word and then optionally drops expired, inactive or
 * deleted rows before conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using DTOLibrary;
using SQLite;
using System.Linq.Expressions;
using TelsaVia.Handterminal.DataLayer.Entities;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public class SimpleProductRepository : RepositoryBase<SimpleProductEntity, SimpleProduct>, IProductRepository
    {
        /// <summary>
        /// Main group number to name, built on the first GetAllMainGroups call and never refreshed
        /// afterwards.
        /// </summary>
        private Dictionary<int?, string> mainGroupCache;
        /// <summary>
        /// Sub group number to the first sub group row with that number, built on the first
        /// GetSubGroupsFromMainGroupNo call.
        /// </summary>
        private Dictionary<int?, SubGroupEntity> subGroupCache;
        /// <summary>
        /// Supplier number to name, built on the first GetAllSuppliers call.
        /// </summary>
        private Dictionary<int?, string> supplierCache;
        public SimpleProductRepository(SQLite.SQLiteConnection connection) : base(connection)
        {
        }

        public List<SimpleProduct> GetAll()
        {
           return ToDTO(AllQueryable);
        }
        /// <summary>
        /// Shows four toasts on the UI thread the first time it runs: the first product's main
        /// group, the first main group row, and the product and main group counts. It then builds
        /// the cache. Rows with a null number are skipped, and duplicate numbers keep the first
        /// row's name.
        /// </summary>
        public List<string> GetAllMainGroups(Activity activity)
        {
            if (mainGroupCache == null)
            {
                var firstProduct = AllQueryable.FirstOrDefault();
                var mainGroupTable = GetQueryable<MainGroupEntity>();
                var firstMainGroup = mainGroupTable.FirstOrDefault();

                activity.RunOnUiThread(() =>
                {
                    Toast.MakeText(Application.Context, string.Format("No: {0}, Name: {1}", firstProduct?.MaingroupNo, firstProduct?.Maingroup), ToastLength.Short).Show();
                });
                activity.RunOnUiThread(() =>
                {
                    Toast.MakeText(Application.Context, string.Format("No: {0}, Name: {1}", firstMainGroup?.MaingroupNo, firstMainGroup?.Maingroup), ToastLength.Short).Show();
                });
                activity.RunOnUiThread(() =>
                {
                    Toast.MakeText(Application.Context, string.Format("Ant. Produkter: {0}", AllQueryable.Count()), ToastLength.Short).Show();
                });

                activity.RunOnUiThread(() =>
                {
                    Toast.MakeText(Application.Context, string.Format("Ant Grupper: {0}", mainGroupTable.Count()), ToastLength.Short).Show();
                });

                this.mainGroupCache = mainGroupTable
                .Where(mg => mg.MaingroupNo != null)
                .GroupBy(r => r.MaingroupNo)
                .OrderBy(g => g.Key)
                .ToDictionary(x => x.Key, x => x.FirstOrDefault()?.Maingroup);
            }

            // Later calls return names from the cache without reading the table again.
            return mainGroupCache.Values.ToList();
        }
        
        /// <summary>
        /// Only valid after GetAllMainGroups has filled the cache. Returns null when no name
        /// matches. If two numbers share a name, the number returned is whichever one the
        /// dictionary yields first.
        /// </summary>
        public int? GetMainGroupNoFromMainGroup(string mainGroup)
        {
            return this.mainGroupCache
                .Where(g => g.Value == mainGroup)
                .Select(g => g.Key)
                .FirstOrDefault();
        }

        /// <summary>
        /// The cache holds sub groups of every main group, so it is built once and then filtered on
        /// each call by the given main group number.
        /// </summary>
        public List<string> GetSubGroupsFromMainGroupNo(int mainGroupNo)
        {
            if (this.subGroupCache == null)
            {
                this.subGroupCache = GetQueryable<SubGroupEntity>()
                    .Where(mg => mg.No != null)
                    .GroupBy(r => r.No)
                    .OrderBy(g => g.Key)
                    .ToDictionary(x => x.Key, x => x.FirstOrDefault());
            }

            return this.subGroupCache.Values
                .Where(v => v.MainGroupNo == mainGroupNo)
                .Select(p => p.Name)
                .ToList();
        }

        /// <summary>
        /// Reads the cache built by GetSubGroupsFromMainGroupNo, so that method must run first.
        /// Returns null when no sub group has the name, and the match is not limited to any main
        /// group.
        /// </summary>
        public int? GetSubGroupNoFromSubGroup(string subGroup)
        {
            return this.subGroupCache
                .Where(p => p.Value.Name == subGroup)
                .Select(g => g.Key)
                .FirstOrDefault();
        }

        /// <summary>
        /// Rows with a null number are skipped, and each number keeps the name of the first row
        /// read for it.
        /// </summary>
        public List<string> GetAllSuppliers()
        {
            if (this.supplierCache == null)
            {
                this.supplierCache = GetQueryable<SupplierEntity>()
                .Where(s => s.No != null)
                .GroupBy(g => g.No)
                .OrderBy(g => g.Key)
                .ToDictionary(x => x.Key, x => x.FirstOrDefault()?.Name);
            }

            return this.supplierCache.Values.ToList();
        }

        /// <summary>
        /// Needs GetAllSuppliers to have filled the cache first. Returns null when the name is not
        /// found.
        /// </summary>
        public int? GetSupplierNoFromSupplierName(string supplierName)
        {
            return this.supplierCache
                .Where(p => p.Value == supplierName)
                .Select(p => p.Key)
                .FirstOrDefault();

        }

        protected override SimpleProductEntity GetCorresponding(SimpleProduct dto)
        {
            // Pairs a DTO with its stored row by ID and returns null when no row has that ID.
            return AllQueryable.FirstOrDefault(ps => ps.ID == dto.ID); 
        }

        public override void Insert(SimpleProduct dto)
        {
            base.Insert(dto);
        }
        public override void Update(SimpleProduct dto)
        {
            base.Update(dto);
        }
        public SimpleProduct Get (int id)
        {
            return ToDTO(AllQueryable.FirstOrDefault(p => p.ID == id));
        }
        public SimpleProduct GetFromDetailID (int detailID)
        {
            return ToDTO(AllQueryable.FirstOrDefault(p => p.DetailID == detailID));
        }
        /// <summary>
        /// Each space-separated word adds another Where, so a product must match every word, but
        /// each word may match a different field. For example, "BOLT 10" matches a row named "Bolt"
        /// whose product number contains "10". Comparisons are made upper-case on both sides.
        /// </summary>
        public List<SimpleProduct> GetFromSearch(string searchText, bool expired)
        {
            // StringSplitOptions.None keeps empty entries, so double spaces add empty words.
            var searchTextSplitted = searchText.ToUpper().Split(' ', StringSplitOptions.None);
            var products = AllQueryable.Select(product => product);
            foreach (var searchWord in searchTextSplitted)
            { 
                // Because && binds tighter than ||, the null check guards only the ProductNo test.
                products = products.Where(r =>
                r.ProductNo != null && r.ProductNo.ToUpper().Contains(searchWord) ||
                r.Name.ToUpper().Contains(searchWord) ||
                r.Name2.ToUpper().Contains(searchWord) ||
                r.SupplierProductNo.ToUpper().Contains(searchWord));
            }

            // With expired false, rows are kept only when all three flags are 0. With expired
            // true, those flags are not filtered at all.
            if (!expired)
            {
                products = products.Where(p => p.Expired == 0 && p.Inactive == 0 && p.Deleted == 0);
            }
            return ToDTO(products);
        }

        bool Match(string first, string second)
        {

            if (first[0] == '\0' && second[0] == '\0') return true;
            if (first[0] == '*' && first[1] != '\0' && second[0] == '\0') return false;
            if (first[0] == '?' || first[0] == second[0]) return Match(first.Substring(1), second.Substring(1));
            if (first[0] == '*') return Match(first.Substring(1), second) || Match(first, second.Substring(1));
            return false;

        }

        /// <summary>
        /// Integer flags become "Ja" when greater than 0 and "Nei" otherwise. Null Reserved and
        /// IndicativePrice become 0.
        /// </summary>
        protected override void ToDTO(SimpleProductEntity entity, SimpleProduct dto)
        {
            dto.ID = entity.ID;
            dto.DetailID = entity.DetailID;
            dto.Name = entity.Name;
            dto.ProductNo = entity.ProductNo;
            dto.InStock = entity.InStock;
            dto.Maingroup = entity.Maingroup;
            dto.MaingroupNo = entity.MaingroupNo;
            dto.Name2 = entity.Name2;
            dto.SalesPrice = entity.SalesPrice;
            dto.Subgroup = entity.Subgroup;
            dto.SubgroupNo = entity.SubgroupNo;
            dto.SupplierName = entity.SupplierName;
            dto.SupplierNo = entity.SupplierNo;
            dto.SupplierProductNo = entity.SupplierProductNo;
            dto.Cost = entity.CostPrice;
            dto.Deleted = entity.Deleted > 0 ? "Ja" : "Nei";
            dto.Description = entity.Description;
            dto.Expired = entity.Expired > 0 ? "Ja" : "Nei";
            dto.Inactive = entity.Inactive > 0 ? "Ja" : "Nei";
            dto.InPrice = entity.InPrice;
            dto.Location = entity.Location;
            dto.MaxStock = entity.MaxStock;
            dto.MinStock = entity.MinStock;
            dto.Reserved = entity.Reserved ?? default(decimal);
            dto.StorageLocation = entity.StorageLocation;
            dto.StorageName = entity.StorageName;
            dto.StorageNo = entity.StorageNo;
            dto.VatPercent = entity.VatPercent;
            // Parsed as (IsNoDiscountProduct ?? false) ? "Ja" : "Nei", so null gives "Nei".
            dto.IsNoDiscountProduct = entity.IsNoDiscountProduct ?? false ? "Ja" : "Nei";
            dto.LastSyncronized = entity.LastSyncronized;
            dto.IndicativePrice = entity.IndicativePrice ?? default(decimal);
        }

        /// <summary>
        /// This reverses ToDTO, but the flag text must be exactly "Ja" to store 1. Any other text,
        /// including "ja" or null, stores 0.
        /// </summary>
        protected override void ToEntity(SimpleProduct dto, SimpleProductEntity entity)
        {
            entity.ID = dto.ID;
            entity.DetailID = dto.DetailID;
            entity.Name = dto.Name;
            entity.ProductNo = dto.ProductNo;
            entity.InStock = dto.InStock;
            entity.Maingroup = dto.Maingroup;
            entity.MaingroupNo = dto.MaingroupNo;
            entity.Name2 = dto.Name2;
            entity.SalesPrice = dto.SalesPrice;
            entity.Subgroup = dto.Subgroup;
            entity.SubgroupNo = dto.SubgroupNo;
            entity.SupplierName = dto.SupplierName;
            entity.SupplierNo = dto.SupplierNo;
            entity.SupplierProductNo = dto.SupplierProductNo;
            // A null cost is stored as 0.
            entity.CostPrice = dto.Cost ?? default(decimal);
            entity.Deleted = dto.Deleted == "Ja" ? 1 : 0;
            entity.Description = dto.Description;
            entity.Expired = dto.Expired == "Ja" ? 1 : 0;
            entity.Inactive = dto.Inactive == "Ja" ? 1 : 0;
            entity.InPrice = dto.InPrice;
            entity.Location = dto.Location;
            entity.MaxStock = dto.MaxStock;
            entity.MinStock = dto.MinStock;
            entity.Reserved = dto.Reserved;
            entity.StorageLocation = dto.StorageLocation;
            entity.StorageName = dto.StorageName;
            entity.StorageNo = dto.StorageNo;
            entity.VatPercent = dto.VatPercent;
            // Here the test runs the other way: only null or "Nei" give false, and any other text,
            // such as "Ja" or "ja", gives true.
            entity.IsNoDiscountProduct = dto.IsNoDiscountProduct == null || dto.IsNoDiscountProduct == "Nei" ? false : true;
            entity.LastSyncronized = dto.LastSyncronized;
            entity.IndicativePrice = dto.IndicativePrice;
        }

        

        /// <summary>
        /// Returns 0 for an empty table, since Max over no rows has no value to return.
        /// </summary>
        private int GetHighestID()
        {
            if (!AllQueryable.Any())
            {
                return 0;
            }

            return AllQueryable.Max(p => p.ID);
        }
        public int Count ()
        {
            return AllQueryable.Count ();
        }
    }
}

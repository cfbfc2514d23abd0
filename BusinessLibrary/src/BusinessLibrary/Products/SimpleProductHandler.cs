using DTOLibrary;
using System;
using System.Collections.Generic;
using TelsaVia.Handterminal.DataLayer;
using TelsaVia.Handterminal.DataLayer.Repositories;

namespace BusinessLibrary.Products {
    /// <summary>
    /// Business class that handles searching for and updating simple products
    /// </summary>
    public class SimpleProductHandler {
        private readonly IProductRepository repository;
        private readonly IBarcodeRepository barcodeRepository;
        private SimpleProduct current;

        /// <summary>
        /// Method that initializes this object with a product and barcode repository
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="barcodeRepository"></param>
        public SimpleProductHandler(IProductRepository repository, IBarcodeRepository barcodeRepository) {
            this.repository = repository;
            this.barcodeRepository = barcodeRepository;
        }

        public SimpleProductHandler(DBContext context) : this(context.ProductRepository, context.BarcodeRepository) {
        }

        public List<SimpleProduct> GetAll() {
            return this.repository.GetAll();
        }

        /// <summary>
        /// Returns the amount of products registered in the database
        /// </summary>
        /// <returns></returns>
        public int Count() {
            return this.repository.Count();
        }

        /// <summary>
        /// Adds a single product to the products table
        /// </summary>
        /// <param name="product">The product to add to the database table</param>
        public void Insert(SimpleProduct product) {
            this.repository.Insert(product);
        }

        /// <summary>
        /// Gets the simple product for the provided id
        /// </summary>
        /// <param name="id">The internal ID to find a product for</param>
        /// <returns>The found product, else null</returns>
        public SimpleProduct Get(int id) {
            current = repository.Get(id);
            return current;
        }

        /// <summary>
        /// Compares the specified product to the one saved in this object, and creates a list
        /// of changes between the two. Is only a start at the moment, so currently only compairs
        /// product name.
        /// </summary>
        /// <param name="product">The product to compare to</param>
        public List<ProductChangeDTO> GetChanges(SimpleProduct product) {
            List<ProductChangeDTO> changeList = new List<ProductChangeDTO>();
            SimpleProduct savedProduct = GetFromDetailID(product.DetailID);
            if (savedProduct == null) {
                return changeList;
            }

            if (savedProduct.Name != product.Name) {
                changeList.Add(new ProductChangeDTO {
                    DetailID = product.DetailID,
                    PropertyName = nameof(product.Name),
                    NewValue = product.Name
                });
            }
            return changeList;
        }

        /// <summary>
        /// Service method that updates the specified product
        /// </summary>
        /// <param name="simpleProduct">The product that should be updated</param>
        public void Update(SimpleProduct simpleProduct) {
            this.repository.Update(simpleProduct);
        }

        /// <summary>
        /// Gets the simple product for the specified detail id
        /// </summary>
        /// <param name="detailID">The detail ID to find a product for</param>
        /// <returns>The found product, else null</returns>
        public SimpleProduct GetFromDetailID(int detailID) {
            current = repository.GetFromDetailID(detailID);
            return current;
        }

        /// <summary>
        /// Gets the simple product from a scanned barcode
        /// </summary>
        /// <param name="barcode">The scanned barcode</param>
        /// <returns>The found product, else null</returns>
        public SimpleProduct GetFromBarCode(string barcode) {
            barcode = barcode.Trim();
            var detailID = barcodeRepository.GetCorrespondingDetailID(barcode);
            if (detailID.HasValue) {
                current = repository.GetFromDetailID(detailID.Value);
            } else {
                return null;
            }
            return current;
        }

        /// <summary>
        /// Method for searching for products
        /// </summary>
        /// <param name="searchText"></param>
        /// <param name="expired"></param>
        /// <returns></returns>
        public List<SimpleProduct> GetFromSearch(string searchText, bool expired) {
            return this.repository.GetFromSearch(searchText, expired);
        }

        /// <summary>
        /// Gets the current product
        /// </summary>
        /// <returns></returns>
        public SimpleProduct GetCurrent() {
            return this.current;
        }

        /// <summary>
        /// Inserts or updates the list of simple products.
        /// This method is run from within the database and 
        /// is therefore run in a single transaction for the full list.
        /// This means that if the transaction for one row fails, the entire
        /// transaction is cancelled and rolledback
        /// </summary>
        /// <param name="list">The simple products to insert or update</param>
        public void InsertOrUpdate(List<SimpleProduct> list) {

            repository.UpdateOrInsert(list);
        }
    }
}

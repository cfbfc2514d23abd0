/*
 * Shows a product's sales price in an editable text field. NewInstance stores the product's ID and
 * price in the Arguments bundle, and the ProductID and ProductPrice properties read them back from
 * it. The price is put in the bundle as a double and is converted back to decimal when read.
 */
using Android.OS;
using AndroidX.Fragment.App;
using Android.Views;
using Android.Widget;
using DTOLibrary;

namespace no.telsavia.handterminal.Fragments
{
    public class ProductChangePriceFragment : AndroidX.Fragment.App.Fragment
    {
        static string PRODUCTID = "product_id";
        static string PRODUCT_PRICE = "product_price";


        public static ProductChangePriceFragment NewInstance(SimpleProduct product)
        {
            
            var fragment = new ProductChangePriceFragment { Arguments = new Bundle() };
            // A null product still yields a fragment with an empty bundle, so ProductID reads 0
            // and ProductPrice reads 0.
            if (product == null)
                return fragment;

            fragment.Arguments.PutInt(PRODUCTID, product.ID);
            fragment.Arguments.PutDouble(PRODUCT_PRICE, (double)product.SalesPrice);
            return fragment;
        }

        public int ProductID
        {
            get
            {
                return Arguments.GetInt(PRODUCTID, 0);
            }
        }

        public decimal ProductPrice
        {
            get
            {
                return (decimal)Arguments.GetDouble(PRODUCT_PRICE, 0.0);
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);            
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.LayoutProductChangePrice, container, false);
            var productPriceEdit = view.FindViewById<EditText>(Resource.Id.changeProductPrice);
            // The decimal's default ToString is used, so the text follows the current culture's
            // number format.
            productPriceEdit.Text = this.ProductPrice.ToString();
            return view;
        }
    }
}

/*
 * Shows a dialog for changing one property of a SimpleProduct and reports the result as a
 * name/value pair through ProductEditDialogClosed. Properties in a fixed set of names get a
 * spinner of LookupValue items, which are loaded on a background task and bound on the UI thread,
 * with the current value selected. All other properties get a text field whose line mode and
 * keyboard depend on the name and on the property's type, found by reflection. Price fields limit
 * typing to two decimals. SalesPrice also adds a checkbox that copies the indicative price into
 * the field and is cleared when the text stops matching it.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using BusinessLibrary;
using DTOLibrary;
using no.telsavia.handterminal.Adapters;
using no.telsavia.handterminal.BaseActivity;
using no.telsavia.handterminal.Components;
using no.telsavia.handterminal.TsLibrary.Enum;
using System.Reflection;
using System.Threading.Tasks;

namespace no.telsavia.handterminal.Dialogs
{
    internal class EditPropertyDialog : DialogFragment, View.IOnKeyListener
    {
        /// <summary>
        /// Called on OK with the property name and the new value. In spinner mode the value is the
        /// selected item's Text, not its key.
        /// </summary>
        public Action<string, string> ProductEditDialogClosed;
        private TextView tvTitle;
        private EditText etPropertyValue;
        private Spinner spPropertyValue;
        private CheckBox cbUseIndicativePrice;
        private string propertyName, propertyValue;
        private string displayName;
        private LookupValueAdapter keyValuePairAdapter;
        private TextView statusTextView;
        /// <summary>
        /// True when the spinner is in use; when set, Button_Clicked reads the spinner instead of
        /// the text field.
        /// </summary>
        private bool returnLookupValue;
        private AndroidContext context;
        private SimpleProduct currentProduct;

        public EditPropertyDialog(string propertyName, string displayName, string propertyValue, SimpleProduct currentProduct)
        {
            this.propertyName = propertyName;
            this.propertyValue = propertyValue;
            this.displayName = displayName;
            this.currentProduct = currentProduct;
            this.context = AndroidContext.GetInstance();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.FragmentProductEditProperty, container, false);
            tvTitle = view.FindViewById<TextView>(Resource.Id.dialogTitle);

            var btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);
            btnCancel.Click += Button_Clicked;
            var btnOk = view.FindViewById<Button>(Resource.Id.btnOk);
            btnOk.Click += Button_Clicked;

            // These names select spinner mode; any other name uses the text field.
            if (propertyName == "Maingroup" || propertyName == "Subgroup" || propertyName == "SupplierName" || propertyName == "Deleted" || propertyName == "Inactive"
                || propertyName == "Expired" || propertyName == "StorageName" || propertyName == "IsNoDiscountProduct")
            {
                returnLookupValue = true;
                spPropertyValue = view.FindViewById<Spinner>(Resource.Id.spPropertyValue);
                spPropertyValue.Visibility = ViewStates.Visible;
                keyValuePairAdapter = new LookupValueAdapter(Application.Context);
                spPropertyValue.Adapter = keyValuePairAdapter;
                statusTextView = view.FindViewById<TextView>(Resource.Id.statusProductListView);
                statusTextView.Text = "Søker";
                statusTextView.Visibility = ViewStates.Visible;
                if (propertyName == "Maingroup")
                {
                    // Each branch hands LoadData a function that builds the list. The status text
                    // stays at "Søker" until the list is bound.
                    LoadData(() => { return this.context.Groups.GetAllMainGroups(); });
                }
                else if (propertyName == "Subgroup")
                {
                    // Subgroups are filtered by the product's main group, with 0 used when it has
                    // none.
                    LoadData(() => { return this.context.Groups.GetSubGroupsFromMainGroup(this.currentProduct.MaingroupNo.GetValueOrDefault()); });
                }
                else if (propertyName == "SupplierName")
                {
                    LoadData(() => { return this.context.Supplier.GetAllSuppliers(); });
                }
                else if (propertyName == "StorageName")
                {
                    LoadData(() => { return this.context.Storage.GetAllStorages(); });
                }
                else if (propertyName == "Deleted" || propertyName == "Inactive" || propertyName == "Expired" || propertyName == "IsNoDiscountProduct")
                {
                    // Flag properties offer a fixed pair, 0 for "Nei" and 1 for "Ja", with no
                    // lookup.
                    LoadData(() =>
                    {
                        var list = new List<LookupValue>();
                        list.Add(new LookupValue(0, "Nei"));
                        list.Add(new LookupValue(1, "Ja"));
                        return list;
                    });
                }
            }
            else
            {
                returnLookupValue = false;
                etPropertyValue = view.FindViewById<EditText>(Resource.Id.etPropertyValue);
                etPropertyValue.Visibility = ViewStates.Visible;
                etPropertyValue.Text = propertyValue;
                // Places the cursor after the existing value so typing appends to it.
                etPropertyValue.SetSelection(etPropertyValue.Text.Length);
                // Any name containing "Description" gets a tall multi-line field with text aligned
                // to the top; other names stay single-line.
                if (propertyName.Contains("Description"))
                {
                    etPropertyValue.SetSingleLine(false);
                    etPropertyValue.SetHeight(140);
                    etPropertyValue.SetWidth(400);
                    etPropertyValue.Gravity = GravityFlags.Top;
                }
                else
                {
                    etPropertyValue.SetSingleLine(true);
                    etPropertyValue.SetWidth(400);
                }

                // Numeric types, whose name contains "Decimal" or "Int" after Nullable is
                // unwrapped, keep the keyboard hidden at start. For other types the field takes
                // focus and the keyboard is shown.
                var propertyType = GetPropertyType();
                if (propertyType.Name.Contains("Decimal") || propertyType.Name.Contains("Int"))
                    Dialog.Window.SetSoftInputMode(SoftInput.StateHidden);
                else
                {
                    etPropertyValue.RequestFocus();
                    Dialog.Window.SetSoftInputMode(SoftInput.StateVisible);
                }
                // The three price fields route key events through OnKey to limit decimals.
                if (propertyName == "SalesPrice" || propertyName == "Cost" || propertyName == "InPrice")
                    etPropertyValue.SetOnKeyListener(this);

                if (propertyName == "SalesPrice")
                {
                    cbUseIndicativePrice = view.FindViewById<CheckBox>(Resource.Id.cbUseIndicativePrice);
                    // The checkbox only shows when the product has an indicative price above zero,
                    // and Invisible keeps its space in the layout. An indicative price of 12.5
                    // reads "Bruk Veil. pris 12.50", using the current culture's decimal
                    // separator.
                    cbUseIndicativePrice.Visibility = currentProduct.IndicativePrice > 0 ? ViewStates.Visible : ViewStates.Invisible;
                    cbUseIndicativePrice.Text = "Bruk Veil. pris " + currentProduct.IndicativePrice.ToString("#.00");
                    cbUseIndicativePrice.CheckedChange += UseIndicativePrice_Changed;
                    etPropertyValue.AfterTextChanged += PropertyValue_Changed;
                    etPropertyValue.Touch += PropertyValue_Touch;
                }
            }
            tvTitle.Text = "Endre " + displayName;
            Dialog.SetCanceledOnTouchOutside(false);
            return view;
        }

        /// <summary>
        /// Touching the field switches the window to keep the soft keyboard hidden and to resize
        /// around it.
        /// </summary>
        private void PropertyValue_Touch(object sender, View.TouchEventArgs e)
        {
            Dialog.Window.SetSoftInputMode(SoftInput.AdjustResize | SoftInput.StateAlwaysHidden);
        }

        /// <summary>
        /// Non-empty text clears the checkbox when it does not parse, after dots become commas, or
        /// when it parses to a value other than the indicative price. Empty text leaves the
        /// checkbox unchanged. The cursor then moves to the end, including after the checkbox has
        /// set the text.
        /// </summary>
        private void PropertyValue_Changed(object sender, AfterTextChangedEventArgs e)
        {
            if (etPropertyValue.Text.Length > 0 && (!decimal.TryParse(etPropertyValue.Text.Replace(".", ","), out decimal price) || price != currentProduct.IndicativePrice))
                cbUseIndicativePrice.Checked = false;

            // Reset cursor to end of text
            etPropertyValue.SetSelection(etPropertyValue.Text.Length);
        }

        /// <summary>
        /// Checking writes the indicative price into the field, which raises AfterTextChanged;
        /// unchecking leaves the text as it is.
        /// </summary>
        private void UseIndicativePrice_Changed(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (cbUseIndicativePrice.Checked)
                etPropertyValue.Text = currentProduct.IndicativePrice.ToString("#.00");
        }

        private void PropertyValue_KeyPress(object sender, View.KeyEventArgs e)
        {
            if (etPropertyValue.Text.Length - etPropertyValue.Text.IndexOf('.') > 3)
            {
                etPropertyValue.Text = etPropertyValue.Text.Substring(0, etPropertyValue.Text.Length - 1);
                etPropertyValue.SetSelection(etPropertyValue.Text.Length);
                e.Handled = true;
                return;
            }

            e.Handled = false;
        }

        /// <summary>
        /// Finds the product's public property named propertyName by reflection and returns its
        /// type. Nullable is unwrapped, so a decimal? property yields Decimal. Returns null when
        /// there is no product or no property of that name.
        /// </summary>
        private Type GetPropertyType()
        {
            if (currentProduct == null)
                return null;


            var p = currentProduct.GetType().GetProperties();
            Type t = null;
            foreach (var f in p)
            {
                if (f.Name == propertyName)
                {
                    t = f.PropertyType;
                    if (!t.Name.Contains("Nullable"))
                        break;
                    
                    t = Nullable.GetUnderlyingType(t);
                    break;
                }
            }
            return t;
        }

        /// <summary>
        /// Runs the list builder on the thread pool and passes its result to SetDataSource in a
        /// continuation, which moves the binding to the UI thread.
        /// </summary>
        private void LoadData(Func<List<LookupValue>> dataFunc)
        {
            Task.Run(() =>
            {
                return dataFunc();
            })
            .ContinueWith((t) =>
            {
                SetDataSource(t.Result);
            });
        }

        public override void OnResume()
        {
            // Asks the input method to show the keyboard for the text field each time the dialog
            // resumes.
            InputMethodManager inputMethodManager = (InputMethodManager)Application.Context.GetSystemService(Context.InputMethodService);
            inputMethodManager.ShowSoftInput(etPropertyValue, ShowFlags.Implicit);

            base.OnResume();
        }

        private void SetDataSource(List<LookupValue> datasource)
        {
            // The adapter and spinner are view objects, so they are only touched on the UI thread.
            Activity.RunOnUiThread(() =>
            {
                keyValuePairAdapter.SetDataSource(datasource);
                // The item matching the incoming value is selected when the adapter finds one;
                // otherwise the spinner keeps its default position.
                var position = keyValuePairAdapter.GetPosition(propertyValue);
                statusTextView.Visibility = ViewStates.Invisible;
                if (position.HasValue)
                    spPropertyValue.SetSelection(position.Value);
            });
        }

        public override void OnDismiss(IDialogInterface dialog)
        {

        }

        /// <summary>
        /// Buttons are told apart by resource entry name. Cancel dismisses without raising
        /// ProductEditDialogClosed. OK raises it with the selected item's Text in spinner mode
        /// (only when an item is selected) or with the raw text otherwise, and then dismisses.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            var button = (Button)sender;
            if (Resources.GetResourceEntryName(button.Id) == "btnCancel")
            {
                Dismiss();
                return;
            }

            if (returnLookupValue)
            {
                if(spPropertyValue.SelectedItem != null)
                {
                    var selected = spPropertyValue.SelectedItem as LookupValue;
                    ProductEditDialogClosed?.Invoke(propertyName, selected.Text);
                }
            }
            else if (propertyName != null)
                ProductEditDialogClosed?.Invoke(propertyName, etPropertyValue.Text);

            Dismiss();
        }

        /// <summary>
        /// Filters only key-down events, and returning true swallows the key. When a dot is already
        /// followed by two characters, as in "12.34" where 5 - 2 = 3 exceeds 2, every key except
        /// Del is swallowed. Otherwise a second dot is swallowed and all other keys pass, so "12.3"
        /// still accepts one more digit.
        /// </summary>
        public bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            //Max 2 decimals
            if (e.Action == KeyEventActions.Down)
            {
                if (etPropertyValue.Text.Contains(".") && etPropertyValue.Text.Length - etPropertyValue.Text.IndexOf('.') > 2)
                {
                    if (keyCode != Keycode.Del)
                        return true;
                }
                else if (etPropertyValue.Text.Contains(".") && keyCode == Keycode.Period)
                    return true;
                else
                    return false;
            }
            else
                return false;
            return false;
        }
    }
}

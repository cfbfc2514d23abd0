/*
 * Shows a panel of four product actions and reports which one was tapped. OnCreateView inflates
 * the layout and sends the print, edit-property, campaign and edit-barcode rows to one click
 * handler. That handler raises ActionButtonClicked with the tapped row's Tag as a string, so
 * subscribers tell the actions apart by tag value rather than by view id.
 */
using System;
using Android.OS;
using AndroidX.Fragment.App;
using Android.Views;
using Android.Widget;

namespace no.telsavia.handterminal.Fragments
{
    public class ProductActionsFragment : AndroidX.Fragment.App.Fragment
    {
        public event Action<string> ActionButtonClicked;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            

        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.LayoutProductActions, container, false);
            view.FindViewById<LinearLayout>(Resource.Id.action_print).Click += ProductActionsFragment_Click;
            view.FindViewById<LinearLayout>(Resource.Id.action_editproperty).Click += ProductActionsFragment_Click;
            view.FindViewById<LinearLayout>(Resource.Id.action_campaign).Click += ProductActionsFragment_Click;
            view.FindViewById<LinearLayout>(Resource.Id.action_editbarcode).Click += ProductActionsFragment_Click;

            return view;
        }

        private void ProductActionsFragment_Click(object sender, EventArgs e)
        {
            // Only a sender whose exact type is LinearLayout is handled, because the check
            // compares exact types; a subclass would be ignored.
            if(sender.GetType() != typeof(LinearLayout))
                return;

            var actionLayout = (LinearLayout)sender;
            ActionButtonClicked?.Invoke(actionLayout.Tag.ToString());
        }
    }
}

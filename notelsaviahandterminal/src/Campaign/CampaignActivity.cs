/*
 * Runs the campaign variant of the shared list-registration screen. It hands the base list the
 * "KampanjeStart", "Kampanje" and "KampanjeSlutt" keys for reading, opening and closing
 * transactions, both locally and in the cloud, and it adds an offer button. Picking an offer in
 * CampainFragment updates CurrentOffer and its label. CampaignActivity_Close finishes the campaign
 * by stamping the end record, storing it, running the transaction service and closing the
 * activity.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using BusinessLibrary;
using no.telsavia.handterminal.BaseActivity;
using no.telsavia.handterminal.Components;
using no.telsavia.handterminal.Fragments;
using no.telsavia.handterminal.TsLibrary.Enum;
using System;
using System.Collections.Generic;
using DTOLibrary.StockTaking;

namespace no.telsavia.handterminal.Campaign
{
    [Activity(Label = "Kampanje", MainLauncher = false, Theme = "@style/Theme.TelsaVia", Icon = "@drawable/cargo16x16", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CampaignActivity : ActivityBaseList
    {
        private AndroidContext context;

        private TextView tvAmount;

        public CampaignActivity() : base("Fullfør kampanje", "KampanjeStart", "Kampanje", "KampanjeSlutt")
        {
            context = AndroidContext.GetInstance();
            this.BaseListType = BaseListEnum.Campaign;

            // The shared layout's extra button is shown and wired to the offer picker, and its
            // title label is hidden. The amount label starts at the "----" placeholder until an
            // offer is chosen.
            this.RunOnUiThread(() =>
            {
                var btnAmount = FindViewById<Button>(Resource.Id.btnBaseList);
                btnAmount.Visibility = ViewStates.Visible;
                btnAmount.Click += SetOffer_Click;

                var tvAmountTitle = FindViewById<TextView>(Resource.Id.tvBaseList);
                tvAmountTitle.Visibility = ViewStates.Gone;
                
                tvAmount = FindViewById<TextView>(Resource.Id.tvBaseListAmount);
                   
                CurrentOffer = "----";

                tvAmount.Text = CurrentOffer;
            });
        }

        private void SetOffer_Click(object sender, EventArgs e)
        {
            var frag = new CampainFragment();
            frag.Show(this.FragmentManager, "Campaign fragment");
            // The close handler is attached after Show, and each click creates a new fragment with
            // its own subscription.
            frag.CampaignDialogClosed += CampaignDialog_Closed;
        }

        /// <summary>
        /// Receives the chosen offer string and shows it unchanged in the amount label.
        /// </summary>
        private void CampaignDialog_Closed(string newOffer)
        {
            CurrentOffer = newOffer;
            tvAmount.Text = CurrentOffer;
        }

        protected override EndRegisteredDTO EndTransaction(int groupID)
        {
            return context.RegisterList.EndTransaction("KampanjeSlutt", groupID);
        }

        protected override List<RegisteredDTO> GetFromGroupID(int groupID)
        {
            return context.RegisterList.GetFromGroupId("Kampanje", groupID);
        }

        protected override int GetHighestGroupID()
        {
            return context.Transactions.GetHighestGroupID("KampanjeStart");
        }

        protected override int GetHighestGroupIDFromCloud()
        {
            // A device with no ID is queried as device 0. The helper returns -999 when offline or
            // on failure, and 0 when the cloud has no group yet.
            return CloudComHelperClass.GetHighestGroupIDFromCloud(context.Device.GetDevice().DeviceID.GetValueOrDefault(), "KampanjeStart", "KampanjeSlutt");
        }

        protected override StartRegisteredDTO GetOpenTransaction()
        {
            return context.RegisterList.GetOpenTransaction("KampanjeStart", "KampanjeSlutt");
        }

        protected override StartRegisteredDTO StartNewTransaction(int highestGroupID)
        {
            return context.RegisterList.StartNewTransaction("KampanjeStart", highestGroupID);
        }

        protected override void CampaignActivity_Close(string campaignName, string startDate, string endDate)
        {
            // An empty or missing name, or a missing start or end date, aborts with a toast and
            // leaves the transaction open. An empty date string is accepted.
            if (campaignName == null || campaignName == "" || startDate == null || endDate == null)
            {
                Toast.MakeText(Application.Context, "Kampanjen ble ikke fullført", ToastLength.Long).Show();
                return;
            }
            // The end record is filled with the current line count, the local time and the
            // campaign details. It is then stored under the end key before the transaction service
            // runs and the activity closes.
            var dto = EndTransaction(GroupID);
            dto.LineCount = LineCount;
            dto.EndDateTime = DateTime.Now;
            dto.Comment = campaignName;
            dto.StartDate = startDate;
            dto.EndDate = endDate;

            context.RegisterList.Update(dto, "KampanjeSlutt", BaseListEnum.Campaign);
            RunTransactionService();

            Finish();
        }
    }
}

/*
 * Runs the checkout-basket list screen. It has the same shape as the purchase-order screen, built
 * on ActivityBaseList with the checkout transaction types. The overrides send each base-class
 * request to AndroidContext or the cloud helper, using the start, line and end types. These
 * include finding the highest group ID, resuming an open basket, starting a new one, reading its
 * lines and ending it. Confirming the close dialog saves a stamped end record, starts the
 * transaction service and closes the screen.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;
using Android.Views;
using Android.Widget;
using BusinessLibrary;
using DTOLibrary.StockTaking;
using BusinessLibrary.Transactions;
using no.telsavia.handterminal.BaseActivity;
using no.telsavia.handterminal.Components;
using no.telsavia.handterminal.TsLibrary.Enum;

namespace no.telsavia.handterminal
{
    [Activity(Label = "Kasse", MainLauncher = false, Icon = "@drawable/cargo16x16",
       Theme = "@style/Theme.TelsaVia", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class QueBustingActivity : ActivityBaseList
    {
        AndroidContext context;

        /// <summary>
        /// The base constructor gets the close-button text followed by the start, line and end
        /// transaction types. The overrides use these same strings.
        /// </summary>
        public QueBustingActivity():base("Fullfør Handlevogn", "KasseStart", "Kasse", "KasseSlutt")
        {
            context = AndroidContext.GetInstance();
            BaseListType = BaseListEnum.Kasse;
        }

       

        /// <summary>
        /// The local highest group ID is read from start records only. The cloud version below
        /// considers both the start and end types.
        /// </summary>
        protected override int GetHighestGroupID()
        {
            return context.Transactions.GetHighestGroupID("KasseStart");
        }

        protected override int GetHighestGroupIDFromCloud()
        {
           // The device ID falls back to 0 when the device has no ID.
           return CloudComHelperClass.GetHighestGroupIDFromCloud(context.Device.GetDevice().DeviceID.GetValueOrDefault(), "KasseStart", "KasseSlutt");
        }

        protected override StartRegisteredDTO GetOpenTransaction()
        {
             return context.RegisterList.GetOpenTransaction("KasseStart", "KasseSlutt");
        }

        protected override StartRegisteredDTO StartNewTransaction(int highestGroupID)
        {
            return context.RegisterList.StartNewTransaction("KasseStart", highestGroupID);
        }

        protected override List<RegisteredDTO> GetFromGroupID(int groupID)
        {
            return context.RegisterList.GetFromGroupId("Kasse", groupID);
        }

        protected override EndRegisteredDTO EndTransaction(int groupID)
        {
            return context.RegisterList.EndTransaction("KasseSlutt", groupID);
        }

        /// <summary>
        /// confirmed is false when the close dialog was cancelled, and then nothing happens. comment
        /// becomes the basket's closing comment.
        /// </summary>
        protected override void Activity_Close(string comment, bool confirmed)
        {
            if (!confirmed)
            {
                return;
            }

            // The end record takes the base list's GroupID and LineCount plus the current time,
            // then is saved under the end type.
            EndRegisteredDTO endTransaction = EndTransaction(GroupID);
            endTransaction.LineCount = LineCount;
            endTransaction.EndDateTime = DateTime.Now;
            endTransaction.Comment = comment;

            context.RegisterList.Update(endTransaction, "KasseSlutt", BaseListEnum.Kasse);
            // The transaction service runs after the save and before Finish, so the closed basket
            // is queued for processing.
            RunTransactionService();

            Finish();

        }
    }
}

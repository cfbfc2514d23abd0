/*
 * Runs the purchase-order list screen as a subclass of ActivityBaseList. The base constructor gets
 * the close-button text and the transaction types for start, line and end. Each override ties a
 * data call to those types: the highest group ID, read locally or from the cloud, finding an open
 * order, starting a new one, reading its lines and ending it. When the close dialog is confirmed,
 * an end record is filled in, saved, handed to the transaction service, and the screen closes.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using BusinessLibrary;
using DTOLibrary.StockTaking;
using BusinessLibrary.Transactions;
using no.telsavia.handterminal.BaseActivity;
using no.telsavia.handterminal.TsLibrary.Enum;

namespace no.telsavia.handterminal
{
    [Activity(Label = "Bestilling", MainLauncher = false, Icon = "@drawable/cargo16x16",
       Theme = "@style/Theme.TelsaVia", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PurchaseOrderActivity : ActivityBaseList
    {
        AndroidContext context;

        /// <summary>
        /// The constructor arguments are, in order, the close-button text, then the start, line and
        /// end transaction types. The same type strings are used in every override below.
        /// </summary>
        public PurchaseOrderActivity() : base("Fullfør Bestilling", "BestillingStart", "Bestilling", "BestillingSlutt")
        {
            context = AndroidContext.GetInstance();
            BaseListType = BaseListEnum.Bestilling;
        }



        protected override int GetHighestGroupID()
        {
            return context.Transactions.GetHighestGroupID("BestillingStart");
        }

        /// <summary>
        /// The cloud lookup is scoped to this device's ID, with 0 used when the device has none.
        /// </summary>
        protected override int GetHighestGroupIDFromCloud()
        {
            return
                global::no.telsavia.handterminal.Components.CloudComHelperClass.GetHighestGroupIDFromCloud(context.Device.GetDevice().DeviceID.GetValueOrDefault(), "BestillingStart", "BestillingSlutt");
        }

        protected override StartRegisteredDTO GetOpenTransaction()
        {
            return context.RegisterList.GetOpenTransaction("BestillingStart", "BestillingSlutt");
        }

        protected override StartRegisteredDTO StartNewTransaction(int highestGroupID)
        {
            return context.RegisterList.StartNewTransaction("BestillingStart", highestGroupID);
        }

        protected override List<RegisteredDTO> GetFromGroupID(int groupID)
        {
            return context.RegisterList.GetFromGroupId("Bestilling", groupID);
        }

        protected override EndRegisteredDTO EndTransaction(int groupID)
        {
            return context.RegisterList.EndTransaction("BestillingSlutt", groupID);
        }

        /// <summary>
        /// comment is the text typed in the close dialog and confirmed tells whether it was confirmed. A
        /// cancel leaves the order open and the screen stays.
        /// </summary>
        protected override void Activity_Close(string comment, bool confirmed)
        {
            if (!confirmed)
            {
                return;
            }

            // GroupID and LineCount come from the base list. The end record is stamped with them,
            // the current time and the comment before it is saved.
            EndRegisteredDTO endTransaction = EndTransaction(GroupID);
            endTransaction.LineCount = LineCount;
            endTransaction.EndDateTime = DateTime.Now;
            endTransaction.Comment = comment;

            context.RegisterList.Update(endTransaction, "BestillingSlutt", BaseListEnum.Bestilling);
            // Starts the transaction service after the save, so the finished order can be
            // processed before the screen closes.
            RunTransactionService();

            Finish();

        }
    }
}

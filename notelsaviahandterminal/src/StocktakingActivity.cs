/*
 * Runs the stocktaking list screen as a subclass of ActivityBaseList, in the same shape as the
 * purchase-order screen, with the stocktaking transaction types (Transaction.STOCKTAKING_*) for
 * start, line and end. When the close dialog is confirmed, an end record is filled in, saved,
 * handed to the transaction service, and the screen closes.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using BusinessLibrary;
using DTOLibrary;
using DTOLibrary.StockTaking;
using BusinessLibrary.Transactions;
using no.telsavia.handterminal.BaseActivity;
using no.telsavia.handterminal.Components;
using no.telsavia.handterminal.TsLibrary.Enum;

namespace no.telsavia.handterminal
{
    [Activity(Label = "Varetelling", MainLauncher = false, Icon = "@drawable/cargo16x16",
       Theme = "@style/Theme.TelsaVia", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class StocktakingActivity : ActivityBaseList
    {
        AndroidContext context;

        public StocktakingActivity() : base("Fullfør Varetelling", Transaction.STOCKTAKING_START_ID, Transaction.STOCKTAKING_ID, Transaction.STOCKTAKING_END_ID)
        {
            context = AndroidContext.GetInstance();
            BaseListType = BaseListEnum.Telling;
        }

        protected override int GetHighestGroupID()
        {
            return context.Transactions.GetHighestGroupID(Transaction.STOCKTAKING_START_ID);
        }

        /// <summary>
        /// The cloud lookup is scoped to this device's ID, with 0 used when the device has none.
        /// </summary>
        protected override int GetHighestGroupIDFromCloud()
        {
            return CloudComHelperClass.GetHighestGroupIDFromCloud(context.Device.GetDevice().DeviceID.GetValueOrDefault(), Transaction.STOCKTAKING_START_ID, Transaction.STOCKTAKING_END_ID);
        }

        protected override StartRegisteredDTO GetOpenTransaction()
        {
            return context.RegisterList.GetOpenTransaction(Transaction.STOCKTAKING_START_ID, Transaction.STOCKTAKING_END_ID);
        }

        protected override StartRegisteredDTO StartNewTransaction(int highestGroupID)
        {
            return context.RegisterList.StartNewTransaction(Transaction.STOCKTAKING_START_ID, highestGroupID);
        }

        protected override List<RegisteredDTO> GetFromGroupID(int groupID)
        {
            return context.RegisterList.GetFromGroupId(Transaction.STOCKTAKING_ID, groupID);
        }

        protected override EndRegisteredDTO EndTransaction(int groupID)
        {
            return context.RegisterList.EndTransaction(Transaction.STOCKTAKING_END_ID, groupID);
        }

        /// <summary>
        /// comment is the text typed in the close dialog and confirmed tells whether it was confirmed. A
        /// cancel leaves the count open and the screen stays.
        /// </summary>
        protected override void Activity_Close(string comment, bool confirmed)
        {
            if (!confirmed)
            {
                return;
            }

            EndRegisteredDTO endTransaction = EndTransaction(GroupID);
            endTransaction.LineCount = LineCount;
            endTransaction.EndDateTime = DateTime.Now;
            endTransaction.Comment = comment;

            context.RegisterList.Update(endTransaction, Transaction.STOCKTAKING_END_ID, BaseListEnum.Telling);
            RunTransactionService();

            Finish();
        }
    }
}

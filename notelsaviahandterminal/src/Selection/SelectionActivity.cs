/*
 * Runs the smart-selection list screen as a subclass of ActivityBaseList, in the same shape as the
 * purchase-order screen, with the selection transaction types (Transaction.SELECTION_*) for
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

namespace no.telsavia.handterminal.Selection
{
    [Activity(Label = "Smartutvalg", MainLauncher = false, Icon = "@drawable/cargo16x16",
       Theme = "@style/Theme.TelsaVia", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SelectionActivity : ActivityBaseList
    {
        AndroidContext context;

        public SelectionActivity() : base("Fullfør Smartutvalg", Transaction.SELECTION_START_ID, Transaction.SELECTION_ID, Transaction.SELECTION_END_ID)
        {
            context = AndroidContext.GetInstance();
            BaseListType = BaseListEnum.Smartutvalg;
        }

        protected override int GetHighestGroupID()
        {
            return context.Transactions.GetHighestGroupID(Transaction.SELECTION_START_ID);
        }

        /// <summary>
        /// The cloud lookup is scoped to this device's ID, with 0 used when the device has none.
        /// </summary>
        protected override int GetHighestGroupIDFromCloud()
        {
            return CloudComHelperClass.GetHighestGroupIDFromCloud(context.Device.GetDevice().DeviceID.GetValueOrDefault(), Transaction.SELECTION_START_ID, Transaction.SELECTION_END_ID);
        }

        protected override StartRegisteredDTO GetOpenTransaction()
        {
            return context.RegisterList.GetOpenTransaction(Transaction.SELECTION_START_ID, Transaction.SELECTION_END_ID);
        }

        protected override StartRegisteredDTO StartNewTransaction(int highestGroupID)
        {
            return context.RegisterList.StartNewTransaction(Transaction.SELECTION_START_ID, highestGroupID);
        }

        protected override List<RegisteredDTO> GetFromGroupID(int groupID)
        {
            return context.RegisterList.GetFromGroupId(Transaction.SELECTION_ID, groupID);
        }

        protected override EndRegisteredDTO EndTransaction(int groupID)
        {
            return context.RegisterList.EndTransaction(Transaction.SELECTION_END_ID, groupID);
        }

        /// <summary>
        /// comment is the text typed in the close dialog and confirmed tells whether it was confirmed. A
        /// cancel leaves the selection open and the screen stays.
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

            context.RegisterList.Update(endTransaction, Transaction.SELECTION_END_ID, BaseListEnum.Smartutvalg);
            RunTransactionService();

            Finish();
        }
    }
}

/*
 * Walks staff through filing a complaint for the product that is current in the shared context. It
 * builds a ComplaintDTO from that product and queues reason, comment, picture and amount fragments
 * in a FragmentFactoryBase. The top container shows product info while the bottom shows one step
 * at a time. Each step's SendAction writes its value into currentComplaint and moves on. The
 * amount step queues a summary built from the finished complaint. The summary's action shows a
 * message and rebuilds the whole flow for a new complaint.
 */
using Android.App;
using System;
using Android.Content.PM;
using Android.OS;
using BusinessLibrary;
using no.telsavia.handterminal.Fragments;
using BusinessLibrary.Events;
using DTOLibrary;

namespace no.telsavia.handterminal
{
    [Activity(Label = "Reklamasjon", ScreenOrientation = ScreenOrientation.Portrait, Icon = "@drawable/cargo16x16", Theme = "@style/Theme.TelsaVia")]
    public class ComplimentaryActivity : FragmentActivityTop_Bot
    {
        AndroidContext tsContext;
        FragmentFactoryBase fragmentHandler;
        /// <summary>
        /// Filled in step by step by the SendAction handlers and read by the summary fragment.
        /// </summary>
        ComplaintDTO currentComplaint;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var currentDomain = AppDomain.CurrentDomain;
            // These handlers only show the exception text in a dialog, through ShowMessage.
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;
            currentDomain.UnhandledException += CurrentDomain_UnhandledException;

            fragmentHandler = new FragmentFactoryBase();

            tsContext = AndroidContext.GetInstance();

            // The complaint must exist before the fragments are built, because their handlers
            // write into it.
            CreateNewComplaint();

            AddFragments();

            InitView();
        }

        void AndroidEnvironment_UnhandledExceptionRaiser(object sender, Android.Runtime.RaiseThrowableEventArgs e)
        {
            ShowMessage("AndroidEnvironment: " + e.ToString());
        }

        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ShowMessage(e.ToString());
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnDestroy()
        {
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser -= AndroidEnvironment_UnhandledExceptionRaiser;
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
            base.OnDestroy();
        }

        void CreateNewComplaint()
        {
            SimpleProduct currentProduct = tsContext.Product.GetCurrent();

            // With no current product, currentComplaint keeps its earlier value, which is null on
            // first start.
            if (currentProduct == null)
                return;

            currentComplaint = new ComplaintDTO
            {
                ProductNo = currentProduct.ProductNo,
                SupplierName = currentProduct.SupplierName,
                SupplierProductNo = currentProduct.SupplierProductNo
            };
        }

        void AddFragments()
        {
            ComplementaryReasonchoiceFragment reasonFragment = ComplementaryReasonchoiceFragment.NewInstance(tsContext.Product.GetCurrent());
            reasonFragment.SendAction += ReasonFragment_SendAction;
            ComplementaryCommentaryFragment commentaryFrag = ComplementaryCommentaryFragment.NewInstance(tsContext.Product.GetCurrent());
            commentaryFrag.SendAction += CommentaryFrag_SendAction;
            ComplaintPictureFragment pictureFrag = ComplaintPictureFragment.NewInstance(tsContext.Product.GetCurrent());
            pictureFrag.SendAction += PictureFrag_SendAction;
            CommonAmountInputFragment amountFrag = CommonAmountInputFragment.NewInstance(1);
            amountFrag.SendAction += AmountFrag_SendAction;
            fragmentHandler.AddFragment(reasonFragment);
            fragmentHandler.AddFragment(commentaryFrag);
            fragmentHandler.AddFragment(pictureFrag);
            fragmentHandler.AddFragment(amountFrag);
        }

        void AmountFrag_SendAction(object sender, object value)
        {
            decimal result = 0;
            // Amount changes only when the text parses in the current culture; for example "3"
            // gives 3, while null or "abc" leaves the old value.
            if (decimal.TryParse(value?.ToString(), out result))
                currentComplaint.Amount = result;

            // The summary is created only now, so it is given the complaint after all earlier
            // steps have filled it. It is queued after the amount step, so NextFragment shows it.
            ComplementarySummaryFragment summaryFrag = ComplementarySummaryFragment.NewInstance(currentComplaint);
            summaryFrag.SendAction += SummaryFrag_SendAction;
            fragmentHandler.AddFragment(summaryFrag);

            NextFragment();
        }

        void SummaryFrag_SendAction(object sender, object value)
        {
            ShowMessage("Reklamasjon er sendt");

            // A new factory drops the used queue, so the next complaint starts again from its
            // first step with fresh fragments.
            fragmentHandler = new FragmentFactoryBase();
            CreateNewComplaint();
            AddFragments();
            InitView();
        }

        void PictureFrag_SendAction(object sender, object value)
        {
            currentComplaint.Pictures.Add(new byte[1]);
            NextFragment();
        }

        void CommentaryFrag_SendAction(object sender, object value)
        {
            // A null argument gives a null Memo instead of throwing.
            currentComplaint.Memo = value?.ToString();
            NextFragment();
        }

        void ReasonFragment_SendAction(object sender, object value)
        {
            currentComplaint.Reason = value?.ToString();
            NextFragment();
        }

        void NextFragment()
        {
            ReplaceFragment(fragmentHandler.GetNextFragment());
        }

        void InitView()
        {
            // False puts product info in the top container; the first queued step then fills the
            // bottom one.
            ReplaceFragment(ProductInfoFragment.NewInstance(tsContext.Product.GetCurrent()), false);
            ReplaceFragment(fragmentHandler.GetNextFragment());
        }

        void ShowMessage(string message)
        {
            AlertDialog.Builder diag = new AlertDialog.Builder(this);
            diag.SetTitle("Melding");
            diag.SetMessage(message);
            diag.SetPositiveButton("OK", (snderAlert, args) => { });

            // Posting to the UI thread lets the exception handlers call this from any thread.
            RunOnUiThread(() => { diag.Show(); });
        }
    }
}

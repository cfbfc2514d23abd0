/*
 * Abstract host with a top and a bottom FrameLayout, in which subclasses show fragments through
 * ReplaceFragment. The container views are looked up lazily and cached after the layout is set in
 * OnCreate.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;
using Android.Widget;

namespace no.telsavia.handterminal
{
    [Activity(Label = "Vareinfo", ScreenOrientation = ScreenOrientation.Portrait, Icon = "@drawable/cargo16x16", Theme = "@style/Theme.TelsaVia")]
    public abstract class FragmentActivityTop_Bot : FragmentActivity
    {
        FrameLayout topContainer, botContainer;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.FragmentActivityScanProductScreen);
        }

        protected FrameLayout TopContainer
        {
            get
            {
                // The lookup needs SetContentView to have run. A null result is not cached, so a
                // later call tries the lookup again.
                return topContainer ?? (topContainer = FindViewById<FrameLayout>(Resource.Id.topContainer));
            }
        }
        protected FrameLayout BotContainer
        {
            get
            {
                return botContainer ?? (botContainer = FindViewById<FrameLayout>(Resource.Id.botContainer));
            }
        }

        protected void ReplaceFragment(Fragment fragment, bool bot = true)
        {
            // A null fragment is ignored, and so is one already on screen, so showing the current
            // step again does nothing.
            if (fragment == null || fragment.IsVisible)
                return;

            var fragmentTransaction = SupportFragmentManager.BeginTransaction();
            // The bottom container is the default target; pass false to replace the top one.
            if (bot)
                fragmentTransaction.Replace(Resource.Id.botContainer, fragment);
            else
                fragmentTransaction.Replace(Resource.Id.topContainer, fragment);
            fragmentTransaction.SetTransition((int)Android.App.FragmentTransit.FragmentFade);
            fragmentTransaction.Show(fragment);
            fragmentTransaction.Commit();
        }
        protected override void OnResume()
        {
            base.OnResume();
        }
    }
}

// Stand-in for Android: AndroidX.Fragment.App (support fragments) as plain C# objects; the host runs their lifecycle.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object, IHostedFragment
    {
        readonly FragmentState state = new FragmentState();

        public Fragment() { }

        FragmentState IHostedFragment.State => state;
        internal FragmentState State => state;

        public Bundle Arguments { get; set; }
        public FragmentActivity Activity => state.Activity as FragmentActivity;
        public Context Context => state.Activity;
        /// <summary>
        /// Without an activity this falls back to the application context's resources. AndroidX
        /// Fragment.getResources goes through requireContext and throws IllegalStateException when
        /// the fragment is not attached.
        /// </summary>
        public Resources Resources => (state.Activity ?? Application.Context).Resources;
        public FragmentManager FragmentManager => (state.Activity as FragmentActivity)?.SupportFragmentManager;
        public View View => state.View;
        public string Tag => state.Tag;
        public bool IsAdded => state.Added;
        public bool IsVisible => state.IsVisible;

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        /// <summary>The result comes back to this fragment's OnActivityResult.</summary>
        public void StartActivityForResult(Intent intent, int requestCode) => DeviceHost.Current?.StartActivity(state.Activity, intent, requestCode, this);

        void IHostedFragment.Create(Bundle b) => OnCreate(b);
        Dialog IHostedFragment.CreateDialog(Bundle b) => CreateDialogCore(b);
        View IHostedFragment.CreateView(LayoutInflater i, ViewGroup c, Bundle b) => OnCreateView(i, c, b);
        void IHostedFragment.ActivityCreated(Bundle b) => OnActivityCreated(b);
        void IHostedFragment.Start() => OnStart();
        void IHostedFragment.Resume() => OnResume();
        void IHostedFragment.Pause() => OnPause();
        void IHostedFragment.Stop() => OnStop();
        void IHostedFragment.DestroyView() => OnDestroyView();
        void IHostedFragment.Destroy() => OnDestroy();
        void IHostedFragment.Cancel(IDialogInterface d) => CancelCore(d);
        void IHostedFragment.Dismissed(IDialogInterface d) => DismissedCore(d);
        void IHostedFragment.ActivityResult(int requestCode, int resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        internal virtual Dialog CreateDialogCore(Bundle b) => null;
        internal virtual void CancelCore(IDialogInterface d) { }
        internal virtual void DismissedCore(IDialogInterface d) { }
    }

    public class DialogFragment : Fragment
    {
        public const int StyleNoFrame = 2;

        public Dialog Dialog => State.Dialog;

        public bool Cancelable
        {
            get => State.Cancelable;
            set { State.Cancelable = value; State.Dialog?.SetCancelable(value); }
        }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        public virtual void OnCancel(IDialogInterface dialog) { }
        public virtual void OnDismiss(IDialogInterface dialog) { }
        public override void OnStart() => State.Dialog?.Show();

        /// <summary>
        /// Style and theme are ignored here. AndroidX DialogFragment.setStyle stores them and uses
        /// them when it builds the dialog; for example, STYLE_NO_FRAME drops the frame.
        /// </summary>
        public void SetStyle(int style, int theme) { }
        public void Show(FragmentManager manager, string tag) => global::Android.Host.Fragments.ShowDialog(this, manager.Activity, tag);
        public virtual void Dismiss() => global::Android.Host.Fragments.DismissDialog(this);

        internal override Dialog CreateDialogCore(Bundle b) => OnCreateDialog(b);
        internal override void CancelCore(IDialogInterface d) => OnCancel(d);
        internal override void DismissedCore(IDialogInterface d) => OnDismiss(d);
    }

    public class FragmentActivity : Activity
    {
        FragmentManager supportFragmentManager;

        public FragmentManager SupportFragmentManager => supportFragmentManager ??= new FragmentManager(this);
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(Activity activity) { Activity = activity; }

        internal Activity Activity { get; }
        internal List<Fragment> Added { get; } = new List<Fragment>();
        internal List<FragmentTransaction> Pending { get; } = new List<FragmentTransaction>();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
    }

    /// <summary>Operations are kept and run in order on the UI looper after Commit (asynchronously, as on Android).</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        public const int TransitFragmentFade = 4099;

        internal FragmentTransaction(FragmentManager manager) { Manager = manager; }

        internal FragmentManager Manager { get; }
        internal List<(string Op, int Container, Fragment Fragment, string Tag)> Ops { get; } = new List<(string, int, Fragment, string)>();

        FragmentTransaction Op(string op, int container, Fragment f, string tag = null)
        {
            Ops.Add((op, container, f, tag));
            return this;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Op("add", containerViewId, fragment);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op("replace", containerViewId, fragment);
        public FragmentTransaction Remove(Fragment fragment) => Op("remove", 0, fragment);
        public FragmentTransaction Show(Fragment fragment) => Op("show", 0, fragment);
        public FragmentTransaction Hide(Fragment fragment) => Op("hide", 0, fragment);
        /// <summary>
        /// The transit value is dropped and the transaction is returned as is, so no transition
        /// animation is recorded. In AndroidX, setTransition sets the animation the fragments use.
        /// </summary>
        public FragmentTransaction SetTransition(int transit) => this;

        public int Commit() => global::Android.Host.Fragments.Commit(this);
    }
}

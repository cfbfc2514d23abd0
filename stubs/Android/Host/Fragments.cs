// Stand-in for Android: runs fragment lifecycles (both fragment managers) on the UI looper (plain C#).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Fragment = AndroidX.Fragment.App.Fragment;
using SupportManager = AndroidX.Fragment.App.FragmentManager;

namespace Android.Host
{
    /// <summary>What the host drives on Android.App.DialogFragment and AndroidX fragments alike.</summary>
    internal interface IHostedFragment
    {
        FragmentState State { get; }
        void Create(Bundle b);
        Dialog CreateDialog(Bundle b);
        View CreateView(LayoutInflater i, ViewGroup c, Bundle b);
        void ActivityCreated(Bundle b);
        void Start();
        void Resume();
        void Pause();
        void Stop();
        void DestroyView();
        void Destroy();
        void Cancel(IDialogInterface d);
        void Dismissed(IDialogInterface d);
        void ActivityResult(int requestCode, int resultCode, Intent data);
    }

    internal sealed class FragmentState
    {
        public Activity Activity;
        public View View;
        public string Tag;
        public int ContainerId;
        public bool Added, Hidden, Started, Resumed, Dismissed;
        public bool Cancelable = true;
        public Dialog Dialog;

        public bool IsVisible => Added && !Hidden && (Dialog != null ? Dialog.IsShowing : View != null && View.Root.OwnWindow != null && View.IsShown);
    }

    internal static class Fragments
    {
        static readonly List<IHostedFragment> attached = new List<IHostedFragment>();
        static int commits;

        
        public static IHostedFragment[] Of(Activity a)
        {
            lock (attached) return attached.Where(f => f.State.Activity == a).ToArray();
        }

        static void Attach(IHostedFragment f, Activity activity)
        {
            var s = f.State;
            s.Activity = activity;
            s.Added = true;
            s.Dismissed = false;
            lock (attached) attached.Add(f);
            f.Create(null);
        }

        /// <summary>Brings an attached fragment up to its activity's state (start, resume).</summary>
        static void CatchUp(IHostedFragment f)
        {
            var s = f.State;
            var st = s.Activity.State;
            if (!s.Started && (st == ActivityState.Started || st == ActivityState.Resumed || st == ActivityState.Paused))
            {
                s.Started = true;
                f.Start();
            }
            if (s.Started && !s.Resumed && st == ActivityState.Resumed && s.Added)
            {
                s.Resumed = true;
                f.Resume();
            }
        }

        /// <summary>Show(manager, tag): later on the looper, OnCreate, a Dialog, OnCreateView, OnActivityCreated, OnStart (shows it), OnResume.</summary>
        public static void ShowDialog(IHostedFragment f, Activity activity, string tag)
        {
            var host = DeviceHost.Current;
            if (host == null || activity == null) return;
            f.State.Tag = tag;
            f.State.Dismissed = false;
            host.Looper.Post(() =>
            {
                if (activity.IsDestroyed) return;
                var s = f.State;
                Attach(f, activity);
                var d = f.CreateDialog(null) ?? new Dialog(activity);
                s.Dialog = d;
                d.Owner = activity;
                d.SetCancelable(s.Cancelable);
                d.DismissHook = _ => DialogGone(f);
                d.CancelHook = dd => f.Cancel(dd);
                var view = f.CreateView(new LayoutInflater(activity), null, null);
                s.View = view;
                if (view != null) d.SetContentView(view);
                f.ActivityCreated(null);
                if (s.Dismissed)
                {
                    Remove(f);
                    return;
                }
                CatchUp(f);
                if (!s.Dismissed && s.Started) d.Show();
            });
        }

        public static void DismissDialog(IHostedFragment f)
        {
            var s = f.State;
            if (s.Dismissed) return;
            s.Dismissed = true;
            if (s.Dialog != null && s.Dialog.IsShowing) s.Dialog.Dismiss();
            else if (s.Added) DeviceHost.Current?.Looper.Post(() => Remove(f));
        }

        // The dialog's dismiss (posted): OnDismiss, then the fragment goes away.
        static void DialogGone(IHostedFragment f)
        {
            f.Dismissed(f.State.Dialog);
            f.State.Dismissed = true;
            Remove(f);
        }

        public static void Remove(IHostedFragment f)
        {
            var s = f.State;
            if (!s.Added) return;
            if (s.Resumed) { s.Resumed = false; f.Pause(); }
            if (s.Started) { s.Started = false; f.Stop(); }
            if (s.View != null)
            {
                f.DestroyView();
                s.View.ParentGroup?.RemoveView(s.View);
            }
            f.Destroy();
            s.Added = false;
            if (f is Fragment sf) (s.Activity as AndroidX.Fragment.App.FragmentActivity)?.SupportFragmentManager.Added.Remove(sf);
            lock (attached) attached.Remove(f);
        }

        /// <summary>The activity moved to a new state: its fragments follow.</summary>
        public static void Dispatch(Activity a, ActivityState to)
        {
            foreach (var f in Of(a))
            {
                var s = f.State;
                switch (to)
                {
                    case ActivityState.Started:
                    case ActivityState.Resumed:
                        CatchUp(f);
                        break;
                    case ActivityState.Paused:
                        if (s.Resumed) { s.Resumed = false; f.Pause(); }
                        break;
                    case ActivityState.Stopped:
                        if (s.Resumed) { s.Resumed = false; f.Pause(); }
                        if (s.Started) { s.Started = false; f.Stop(); }
                        break;
                    case ActivityState.Destroyed:
                        if (s.Dialog != null && s.Dialog.IsShowing) DeviceHost.Current?.DropDialog(s.Dialog);
                        Remove(f);
                        break;
                }
            }
        }

        public static int Commit(AndroidX.Fragment.App.FragmentTransaction tx)
        {
            lock (tx.Manager.Pending) tx.Manager.Pending.Add(tx);
            DeviceHost.Current?.Looper.Post(() => ExecutePending(tx.Manager));
            // This stub always returns a new positive number, whereas Android's commit returns a
            // negative number unless the transaction was added to the back stack.
            return ++commits;
        }

        public static bool ExecutePending(SupportManager manager)
        {
            bool any = false;
            while (true)
            {
                AndroidX.Fragment.App.FragmentTransaction tx;
                lock (manager.Pending)
                {
                    if (manager.Pending.Count == 0) return any;
                    tx = manager.Pending[0];
                    manager.Pending.RemoveAt(0);
                }
                any = true;
                if (manager.Activity.IsDestroyed) continue;
                foreach (var (op, container, f, tag) in tx.Ops)
                {
                    switch (op)
                    {
                        case "add":
                            Add(manager, f, container, tag);
                            break;
                        case "replace":
                            foreach (var other in manager.Added.Where(x => x.State.ContainerId == container && x != f).ToList()) Remove(other);
                            Add(manager, f, container, tag);
                            break;
                        case "remove":
                            Remove(f);
                            break;
                        case "show":
                        case "hide":
                            bool hide = op == "hide";
                            if (f.State.Hidden == hide) break;
                            f.State.Hidden = hide;
                            if (f.State.View != null) f.State.View.Visibility = hide ? ViewStates.Gone : ViewStates.Visible;
                            break;
                    }
                }
            }
        }

        static void Add(SupportManager manager, Fragment f, int container, string tag)
        {
            IHostedFragment hf = f;
            var s = hf.State;
            // Adding a fragment that is already added is silently ignored in this stub, while
            // Android's fragment manager throws IllegalStateException.
            if (s.Added) return;
            var activity = manager.Activity;
            ViewGroup containerView = null;
            if (container != 0)
            {
                containerView = activity.FindViewById<ViewGroup>(container);
                if (containerView == null)
                    throw new ArgumentException($"No view found for id 0x{container:x} ({ResourceTable.Current.Name(container)}) for fragment {f.GetType().Name}");
            }
            s.ContainerId = container;
            s.Tag = tag;
            manager.Added.Add(f);
            Attach(hf, activity);
            var view = hf.CreateView(new LayoutInflater(activity), containerView, null);
            s.View = view;
            if (view != null)
            {
                if (s.Hidden) view.Visibility = ViewStates.Gone;
                containerView?.AddView(view);
            }
            hf.ActivityCreated(null);
            CatchUp(hf);
        }
    }
}

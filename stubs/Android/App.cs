// Stand-in for Android: Android.App as plain C# objects (no drawing). Lifecycle calls, dialogs and fragments are run
// by the host (Android.Host.DeviceHost) on its UI looper thread.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Application : Android.Content.Context
    {
        static Application fallback;

        /// <summary>The application context (usable from any thread).</summary>
        public static Android.Content.Context Context => DeviceHost.Current?.AppContext ?? (fallback ??= new Application());

        public virtual void OnCreate() { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1,
    }

    public class Activity : Android.Content.Context
    {
        readonly Window window;
        ActionBar actionBar;
        FragmentManager fragmentManager;
        bool backTracking;

        public Activity() { window = new Window(this); }

        internal ActivityState State { get; set; }
        internal bool Attached { get; set; }
        internal Android.Views.Menu OptionsMenu { get; set; }
        internal int RequestCode { get; set; } = -1;
        internal object ResultTarget { get; set; }
        internal Result ResultCode { get; private set; } = Result.Canceled;
        internal Intent ResultData { get; private set; }
        internal ActionBar ActionBarIfAny => actionBar;

        public Intent Intent { get; set; }
        public Window Window => window;
        public bool IsFinishing { get; internal set; }
        internal bool IsDestroyed => State == ActivityState.Destroyed;
        /// <summary>
        /// Title reads and writes the action bar, and the toolbar once one is set. Android's
        /// Activity keeps its own title field, so a title set straight on the toolbar shows up here
        /// but would not on Android.
        /// </summary>
        public string Title { get => ActionBar.Title; set => ActionBar.Title = value; }
        /// <summary>
        /// An action bar object is always created on first use and labelled from the host's label
        /// for the activity type. On Android, getActionBar gives null when the window has no action
        /// bar, for example under a NoActionBar theme.
        /// </summary>
        public ActionBar ActionBar => actionBar ??= new ActionBar(DeviceHost.Current?.LabelOf(GetType()));
        public FragmentManager FragmentManager => fragmentManager ??= new FragmentManager(this);
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public MenuInflater MenuInflater => new MenuInflater(this);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }

        internal void CallCreate(Bundle b) => OnCreate(b);
        internal void CallStart() => OnStart();
        internal void CallRestart() => OnRestart();
        internal void CallResume() => OnResume();
        internal void CallPause() => OnPause();
        internal void CallStop() => OnStop();
        internal void CallDestroy() => OnDestroy();
        internal void CallSaveInstanceState(Bundle b) => OnSaveInstanceState(b);
        internal void CallActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item) => OnOptionsItemSelected(item);

        public void InvalidateOptionsMenu() => DeviceHost.Current?.Looper.Post(() => DeviceHost.Current?.CreateOptionsMenu(this));

        /// <summary>Focused view (its key listener, then the view itself), then OnKeyDown / OnKeyUp / OnKeyMultiple.</summary>
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            var focused = window.FocusedView(false);
            if (focused != null && focused.DispatchKey(e)) return true;
            return e.Action switch
            {
                KeyEventActions.Down => OnKeyDown(e.KeyCode, e),
                KeyEventActions.Up => OnKeyUp(e.KeyCode, e),
                _ => OnKeyMultiple(e.KeyCode, 0, e),
            };
        }

        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back) return false;
            backTracking = true;
            return true;
        }

        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back || !backTracking) return false;
            backTracking = false;
            OnBackPressed();
            return true;
        }

        public virtual bool OnKeyMultiple([GeneratedEnum] Keycode keyCode, int repeatCount, KeyEvent e) => false;

        public virtual void OnBackPressed() => Finish();

        public void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));
        public virtual void SetContentView(View view) => window.SetContent(view);

        public T FindViewById<T>(int id) where T : View => window.Content?.FindViewById<T>(id);

        public void SetActionBar(Toolbar toolbar) => ActionBar.Toolbar = toolbar;

        /// <summary>Runs at once on the UI thread once the activity is attached; otherwise posts to the UI looper.</summary>
        public void RunOnUiThread(Action action)
        {
            var host = DeviceHost.Current;
            if (host == null) action();
            else if (host.Looper.IsCurrent && Attached) action();
            else host.Looper.Post(action);
        }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            DeviceHost.Current?.FinishActivity(this);
        }

        public override void StartActivity(Intent intent) => DeviceHost.Current?.StartActivity(this, intent, -1, null);
        public void StartActivityForResult(Intent intent, int requestCode) => DeviceHost.Current?.StartActivity(this, intent, requestCode, this);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        /// <summary>Every permission is already granted on this device; nothing to ask.</summary>
        public void RequestPermissions(string[] permissions, int requestCode) { }
    }

    internal enum ActivityState
    {
        New,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed,
    }

    /// <summary>The activity's action bar; after SetActionBar(toolbar) its title lives on the toolbar.</summary>
    public class ActionBar : Java.Lang.Object
    {
        string title, subtitle;
        Toolbar toolbar;

        internal ActionBar(string title) { this.title = title; }

        internal Toolbar Toolbar
        {
            get => toolbar;
            set
            {
                toolbar = value;
                if (toolbar == null) return;
                toolbar.Title ??= title;
                toolbar.Subtitle ??= subtitle;
            }
        }

        public string Title
        {
            get => toolbar != null ? toolbar.Title : title;
            set { title = value; if (toolbar != null) toolbar.Title = value; }
        }

        public string Subtitle
        {
            get => toolbar != null ? toolbar.Subtitle : subtitle;
            set { subtitle = value; if (toolbar != null) toolbar.Subtitle = value; }
        }


        public void SetTitle(int resId) => Title = ResourceTable.Current.GetString(resId);
        public void SetSubtitle(int resId) => Subtitle = ResourceTable.Current.GetString(resId);
        /// <summary>
        /// This call and SetHomeButtonEnabled do nothing in this stub. On Android they show and
        /// enable the home/up affordance in the action bar.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
        public void SetHomeButtonEnabled(bool enabled) { }
    }

    public class ActivityManager : Java.Lang.Object
    {
        internal ActivityManager() { }
    }

    public enum AlarmType
    {
        RtcWakeup = 0,
        Rtc = 1,
        ElapsedRealtimeWakeup = 2,
        ElapsedRealtime = 3,
    }

    [Flags]
    public enum PendingIntentFlags
    {
        Immutable = 0x4000000,
        UpdateCurrent = 0x8000000,
        CancelCurrent = 0x10000000,
        NoCreate = 0x20000000,
        OneShot = 0x40000000,
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(string kind, Intent intent) { Kind = kind; Intent = intent; }

        internal string Kind { get; }
        internal Intent Intent { get; }

        /// <summary>
        /// The request code and flags are ignored, and a new object is made on each call. Android
        /// uses the request code, intent and flags to find, update or cancel an existing
        /// PendingIntent, and NoCreate can give null there.
        /// </summary>
        public static PendingIntent GetActivity(Android.Content.Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent("aktivitet", intent);

        public override string ToString() => Kind + " " + (Intent?.Component?.Name ?? Intent?.Action);
    }

    /// <summary>Alarms are only printed by the host (nothing is started later).</summary>
    public class AlarmManager : Java.Lang.Object
    {
        internal AlarmManager() { }

        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => DeviceHost.Current?.Alarm(type, triggerAtMillis, operation);
    }

    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2,
    }

    public enum StartCommandResult
    {
        StickyCompatibility = 0,
        Sticky = 1,
        NotSticky = 2,
        RedeliverIntent = 3,
    }

    public abstract class Service : Android.Content.Context
    {
        public virtual void OnCreate() { }

        [return: GeneratedEnum]
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public virtual void OnDestroy() { }
        public abstract IBinder OnBind(Intent intent);

        public void StopSelf() => DeviceHost.Current?.StopServiceInstance(this);
        /// <summary>
        /// The start id is ignored, so the service always stops. Android's stopSelf(int) stops only
        /// when the id matches the most recent start, so a later start keeps the service running.
        /// </summary>
        public void StopSelf(int startId) => StopSelf();
    }

    /// <summary>Each started intent is handled in turn on one worker thread; the service stops when the queue is empty.</summary>
    public abstract class IntentService : Service
    {
        readonly Queue<Intent> queue = new Queue<Intent>();
        bool working;

        protected IntentService() { }
        /// <summary>
        /// The name is dropped, and the worker thread takes its name from the type instead.
        /// Android's IntentService uses this name for its worker thread.
        /// </summary>
        protected IntentService(string name) { }

        protected abstract void OnHandleIntent(Intent intent);

        public override IBinder OnBind(Intent intent) => null;

        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            lock (queue)
            {
                queue.Enqueue(intent);
                if (!working)
                {
                    working = true;
                    new System.Threading.Thread(Work) { IsBackground = true, Name = "IntentService[" + GetType().Name + "]" }.Start();
                }
            }
            return StartCommandResult.NotSticky;
        }

        void Work()
        {
            while (true)
            {
                Intent next;
                lock (queue)
                {
                    if (queue.Count == 0)
                    {
                        working = false;
                        break;
                    }
                    next = queue.Dequeue();
                }
                try { OnHandleIntent(next); }
                catch (Exception e) { DeviceHost.Current?.BackgroundCrash(e); }
            }
            StopSelf();
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Android.Content.Context context)
        {
            Context = context;
            Window = new Window(this);
        }

        /// <summary>
        /// The theme resource id is ignored, and the dialog gets the same plain setup as with the
        /// one-argument constructor. Android applies the theme to the dialog's context.
        /// </summary>
        public Dialog(Android.Content.Context context, int themeResId) : this(context) { }

        public event EventHandler DismissEvent;

        public Android.Content.Context Context { get; }
        public Window Window { get; }
        public bool IsShowing { get; internal set; }
        internal string TitleText { get; private set; }
        internal bool IsCancelable { get; private set; } = true;
        internal IDialogInterfaceOnKeyListener KeyListener { get; private set; }
        internal Action<Dialog> DismissHook { get; set; }
        internal Action<Dialog> CancelHook { get; set; }
        internal Activity Owner { get; set; }
        internal bool Created { get; set; }

        public void SetTitle(string title) => TitleText = title;
        public void SetTitle(int titleId) => TitleText = ResourceTable.Current.GetString(titleId);
        public void SetContentView(View view) => Window.SetContent(view);
        public void SetContentView(int layoutResID) => Window.SetContent(Inflater.Inflate(Context, layoutResID));
        public void SetCancelable(bool flag) => IsCancelable = flag;
        /// <summary>
        /// Does nothing here. On Android it decides whether a touch outside the dialog's window
        /// cancels it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public void SetOnKeyListener(IDialogInterfaceOnKeyListener onKeyListener) => KeyListener = onKeyListener;

        public T FindViewById<T>(int id) where T : View => Window.Content?.FindViewById<T>(id);

        /// <summary>Builds the dialog's own content the first time it is shown (AlertDialog).</summary>
        internal virtual void OnCreateContent() { }

        public virtual void Show() => DeviceHost.Current?.ShowDialog(this);
        public virtual void Dismiss() => DeviceHost.Current?.DismissDialog(this);

        public void Cancel()
        {
            var host = DeviceHost.Current;
            // With no host, or when the dialog is not showing, Cancel does nothing at all.
            // Android's Dialog.cancel still raises its cancel message once and calls dismiss
            // whether or not the dialog is showing.
            if (host == null || !IsShowing) return;
            host.Looper.Post(() => CancelHook?.Invoke(this));
            Dismiss();
        }

        internal void RaiseDismiss()
        {
            DismissEvent?.Invoke(this, EventArgs.Empty);
            DismissHook?.Invoke(this);
        }

        /// <summary>Key listener, then the focused view; Back (down and up) is always taken and cancels a cancelable dialog.</summary>
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (KeyListener != null && KeyListener.OnKey(this, e.KeyCode, e)) return true;
            var focused = Window.FocusedView(false);
            if (focused != null && focused.DispatchKey(e)) return true;
            if (e.KeyCode != Keycode.Back) return false;
            if (e.Action == KeyEventActions.Up && IsCancelable) Cancel();
            return true;
        }
    }

    public class AlertDialog : Dialog
    {
        readonly (string Text, EventHandler<DialogClickEventArgs> Handler)[] buttons = new (string, EventHandler<DialogClickEventArgs>)[3];
        string message;
        View customView;

        protected AlertDialog(Android.Content.Context context) : base(context) { }

        internal string Message => message;

        public void SetMessage(string message) => this.message = message;
        public void SetView(View view) => customView = view;
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Positive, text, handler);
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Negative, text, handler);
        internal void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => buttons[-1 - whichButton] = (text, handler);

        /// <summary>Message, custom view and a row of real Buttons (neutral, negative, positive); a button posts its handler, then the dismiss.</summary>
        internal override void OnCreateContent()
        {
            var root = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            if (message != null) root.AddView(new TextView(Context) { Text = message });
            if (customView != null)
            {
                customView.ParentGroup?.RemoveView(customView);
                root.AddView(customView);
            }
            var bar = new LinearLayout(Context);
            foreach (var which in new[] { DialogButtonType.Neutral, DialogButtonType.Negative, DialogButtonType.Positive })
            {
                var (text, handler) = buttons[-1 - (int)which];
                if (text == null) continue;
                var b = new Button(Context) { Text = text };
                b.Click += (s, e) =>
                {
                    var looper = DeviceHost.Current.Looper;
                    looper.Post(() => handler?.Invoke(this, new DialogClickEventArgs((int)which)));
                    looper.Post(Dismiss);
                };
                bar.AddView(b);
            }
            if (bar.ChildCount > 0) root.AddView(bar);
            Window.SetContent(root);
        }

        public class Builder : Java.Lang.Object
        {
            readonly Android.Content.Context context;
            readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>>();

            public Builder(Android.Content.Context context) { this.context = context; }
            public Builder(Android.Content.Context context, int themeResId) : this(context) { }

            Builder Step(Action<AlertDialog> a)
            {
                steps.Add(a);
                return this;
            }

            public Builder SetTitle(string title) => Step(d => d.SetTitle(title));
            public Builder SetMessage(string message) => Step(d => d.SetMessage(message));
            public Builder SetView(View view) => Step(d => d.SetView(view));
            public Builder SetCancelable(bool cancelable) => Step(d => d.SetCancelable(cancelable));
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton((int)DialogButtonType.Positive, text, handler));
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton((int)DialogButtonType.Negative, text, handler));

            public AlertDialog Create()
            {
                var d = new AlertDialog(context);
                foreach (var s in steps) s(d);
                return d;
            }

            public AlertDialog Show()
            {
                var d = Create();
                d.Show();
                return d;
            }
        }
    }

    public enum FragmentTransit
    {
        None = 0,
        FragmentOpen = 4097,
        FragmentFade = 4099,
        FragmentClose = 8194,
    }

    /// <summary>The framework fragment manager of an activity (only dialog fragments are shown through it).</summary>
    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(Activity activity) { Activity = activity; }
        internal Activity Activity { get; }
        internal List<DialogFragment> Added { get; } = new List<DialogFragment>();
    }

    public class DialogFragment : Java.Lang.Object, IHostedFragment
    {
        public const int StyleNoFrame = 2;

        readonly FragmentState state = new FragmentState();

        public DialogFragment() { }

        FragmentState IHostedFragment.State => state;

        public Activity Activity => state.Activity;
        public Android.Content.Context Context => state.Activity;
        public Resources Resources => (state.Activity ?? Application.Context).Resources;
        public FragmentManager FragmentManager { get; private set; }
        public Bundle Arguments { get; set; }
        public View View => state.View;
        public string Tag => state.Tag;
        public bool IsAdded => state.Added;
        public bool IsVisible => state.IsVisible;
        public virtual bool UserVisibleHint { get; set; } = true;
        public Dialog Dialog => state.Dialog;

        public bool Cancelable
        {
            get => state.Cancelable;
            set { state.Cancelable = value; state.Dialog?.SetCancelable(value); }
        }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() => state.Dialog?.Show();
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnCancel(IDialogInterface dialog) { }
        public virtual void OnDismiss(IDialogInterface dialog) { }

        /// <summary>
        /// Ignored, as in the AndroidX class. Android's DialogFragment.setStyle stores the style
        /// and theme used to build the dialog.
        /// </summary>
        public void SetStyle(int style, int theme) { }

        public void Show(FragmentManager manager, string tag)
        {
            FragmentManager = manager;
            Fragments.ShowDialog(this, manager.Activity, tag);
        }

        public virtual void Dismiss() => Fragments.DismissDialog(this);

        void IHostedFragment.Create(Bundle b) => OnCreate(b);
        Dialog IHostedFragment.CreateDialog(Bundle b) => OnCreateDialog(b);
        View IHostedFragment.CreateView(LayoutInflater i, ViewGroup c, Bundle b) => OnCreateView(i, c, b);
        void IHostedFragment.ActivityCreated(Bundle b) => OnActivityCreated(b);
        void IHostedFragment.Start() => OnStart();
        void IHostedFragment.Resume() => OnResume();
        void IHostedFragment.Pause() => OnPause();
        void IHostedFragment.Stop() => OnStop();
        void IHostedFragment.DestroyView() => OnDestroyView();
        void IHostedFragment.Destroy() => OnDestroy();
        void IHostedFragment.Cancel(IDialogInterface d) => OnCancel(d);
        void IHostedFragment.Dismissed(IDialogInterface d) => OnDismiss(d);
        /// <summary>
        /// Activity results are dropped for this framework DialogFragment, which has no
        /// OnActivityResult. On Android, a fragment that started an activity for a result gets it
        /// in onActivityResult.
        /// </summary>
        void IHostedFragment.ActivityResult(int requestCode, int resultCode, Intent data) { }
    }
}

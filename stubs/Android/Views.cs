// Stand-in for Android: Android.Views (+ .InputMethods) as plain C# objects. Views hold state and raise their events;
// nothing is measured or drawn. Focus, keys and windows are run by the host (Android.Host).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        Center = 0x11,
        CenterHorizontal = 0x1,
        CenterVertical = 0x10,
        Left = 0x3,
        Right = 0x5,
        Top = 0x30,
        Bottom = 0x50,
        Start = 0x800003,
        End = 0x800005,
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateUnchanged = 1,
        StateHidden = 2,
        StateAlwaysHidden = 3,
        StateVisible = 4,
        StateAlwaysVisible = 5,
        AdjustResize = 0x10,
        AdjustPan = 0x20,
        AdjustNothing = 0x30,
    }

    public enum WindowFeatures
    {
        NoTitle = 1,
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
        Multiple = 2,
    }

    public enum Keycode
    {
        Unknown = 0,
        Back = 4,
        Num0 = 7, Num1 = 8, Num2 = 9, Num3 = 10, Num4 = 11, Num5 = 12, Num6 = 13, Num7 = 14, Num8 = 15, Num9 = 16,
        Star = 17,
        Pound = 18,
        DpadUp = 19, DpadDown = 20, DpadLeft = 21, DpadRight = 22, DpadCenter = 23,
        A = 29, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Comma = 55,
        Period = 56,
        Tab = 61,
        Space = 62,
        Enter = 66,
        Del = 67,
        Minus = 69,
        Plus = 81,
        Menu = 82,
        Escape = 111,
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        /// <summary>ACTION_MULTIPLE with KEYCODE_UNKNOWN: a block of characters (a scan).</summary>
        public KeyEvent(long time, string characters, int deviceId, KeyEventFlags flags)
        {
            // The time, device id and flags are ignored here; Android keeps them as EventTime,
            // DeviceId and Flags.
            Action = KeyEventActions.Multiple;
            KeyCode = Keycode.Unknown;
            Characters = characters;
        }

        internal KeyEvent(KeyEventActions action, Keycode code, char ch) : this(action, code) { typed = ch; }

        readonly char typed;

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        public string Characters { get; }

        public int UnicodeChar
        {
            get
            {
                if (typed != '\0') return typed;
                // Characters come from this fixed table, with letters always lower case; Android
                // looks them up in the device's key character map using the meta state.
                if (KeyCode >= Keycode.Num0 && KeyCode <= Keycode.Num9) return '0' + (KeyCode - Keycode.Num0);
                if (KeyCode >= Keycode.A && KeyCode <= Keycode.Z) return 'a' + (KeyCode - Keycode.A);
                return KeyCode switch
                {
                    Keycode.Period => '.',
                    Keycode.Comma => ',',
                    Keycode.Space => ' ',
                    Keycode.Minus => '-',
                    Keycode.Plus => '+',
                    Keycode.Star => '*',
                    Keycode.Pound => '#',
                    Keycode.Enter => '\n',
                    _ => 0,
                };
            }
        }

        public char DisplayLabel
        {
            get
            {
                if (KeyCode >= Keycode.A && KeyCode <= Keycode.Z) return (char)('A' + (KeyCode - Keycode.A));
                int c = KeyCode == Keycode.Enter || KeyCode == Keycode.Space ? 0 : UnicodeChar;
                return (char)c;
            }
        }

        public override string ToString() => $"KeyEvent {{ action={Action}, keyCode={KeyCode}, characters={Characters} }}";
    }

    [Flags]
    public enum KeyEventFlags
    {
        None = 0,
        SoftKeyboard = 2,
    }

    public class MotionEvent : Java.Lang.Object
    {
        internal MotionEvent() { }
    }

    public class View : Java.Lang.Object
    {
        bool focused;
        IOnKeyListener keyListener;

        public View(Context context) { Context = context; }

        public View(Context context, IAttributeSet attrs) : this(context) { (attrs as LayoutAttributes)?.ApplyTo(this); }

        public interface IOnKeyListener
        {
            bool OnKey(View v, [Android.Runtime.GeneratedEnum] Keycode keyCode, KeyEvent e);
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }

        public event EventHandler Click;
        public event EventHandler<TouchEventArgs> Touch;

        public Context Context { get; }
        public int Id { get; set; } = -1;
        public ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public Java.Lang.Object Tag { get; set; }
        public Drawable Background { get; set; }
        bool? focusable;
        public bool Focusable { get => focusable ?? DefaultFocusable; set => focusable = value; }
        internal virtual bool DefaultFocusable => false;
        /// <summary>
        /// Nothing is laid out here, so the height stays 0; on Android it is the view's height
        /// after layout.
        /// </summary>
        public int Height { get; private set; }
        public IBinder WindowToken => Window == null ? null : Window.Token;

        internal ViewGroup ParentGroup { get; set; }
        internal Window OwnWindow { get; set; }
        internal Window Window => Root.OwnWindow;
        internal View Root { get { var v = this; while (v.ParentGroup != null) v = v.ParentGroup; return v; } }
        internal IOnKeyListener KeyListenerOfView => keyListener;
        internal bool HasClickHandler => Click != null;

        public bool IsFocused => focused;
        public virtual bool HasFocus => focused;
        public bool IsShown { get { for (var v = this; v != null; v = v.ParentGroup) if (v.Visibility != ViewStates.Visible) return false; return true; } }

        public bool RequestFocus()
        {
            if (!Focusable || !IsShown) return false;
            foreach (var v in Root.Tree()) v.focused = false;
            focused = true;
            return true;
        }

        public T FindViewById<T>(int id) where T : View => (T)Tree().FirstOrDefault(v => v.Id == id);

        internal virtual IEnumerable<View> Tree() { yield return this; }

        public void SetOnKeyListener(IOnKeyListener l) => keyListener = l;
        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resid) => Background = new Drawable(ResourceTable.Current.Name(resid, "drawable"));
        /// <summary>
        /// SetPadding and Invalidate do nothing here; on Android padding changes the layout and
        /// Invalidate schedules a redraw.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom) { }
        public void Invalidate() { }
        protected virtual void OnDraw(Canvas canvas) { }

        public bool Post(Action action)
        {
            var host = DeviceHost.Current;
            // With no host the action runs at once, inside this call; Android always queues it to
            // run later on the UI thread.
            if (host == null) action();
            else host.Looper.Post(action);
            return true;
        }

        public virtual bool PerformClick()
        {
            // A disabled view returns false without raising Click here; Android's performClick
            // calls the click listener whether or not the view is enabled.
            if (!Enabled) return false;
            bool had = HasClickHandler;
            Click?.Invoke(this, EventArgs.Empty);
            return had;
        }

        internal bool RaiseTouch()
        {
            var h = Touch;
            if (h == null) return false;
            var args = new TouchEventArgs(true, new MotionEvent());
            h(this, args);
            return args.Handled;
        }

        /// <summary>The view's own key handling (after its key listener); true when consumed.</summary>
        internal virtual bool OnKeyEvent(KeyEvent e) => false;

        internal bool DispatchKey(KeyEvent e)
        {
            if (keyListener != null && Enabled && keyListener.OnKey(this, e.KeyCode, e)) return true;
            return OnKeyEvent(e);
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
        }

        public int ChildCount => children.Count;
        public override bool HasFocus => base.HasFocus || children.Any(c => c.HasFocus);
        internal IReadOnlyList<View> Children => children;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child.ParentGroup != null) throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            if (index < 0 || index > children.Count) children.Add(child);
            else children.Insert(index, child);
            child.ParentGroup = this;
            OnChildAdded(child);
        }

        internal virtual void OnChildAdded(View child) { }

        public void RemoveView(View view)
        {
            if (children.Remove(view)) view.ParentGroup = null;
        }

        public void RemoveAllViews()
        {
            foreach (var c in children) c.ParentGroup = null;
            children.Clear();
        }

        internal override IEnumerable<View> Tree()
        {
            yield return this;
            foreach (var c in children.ToArray())
                foreach (var v in c.Tree())
                    yield return v;
        }
    }

    /// <summary>The window of an activity or a dialog: its content view and soft-input settings (no-ops).</summary>
    public class Window : Java.Lang.Object
    {
        internal Window(object owner) { Owner = owner; }

        internal object Owner { get; }
        internal IBinder Token { get; } = new Binder();
        internal View Content { get; private set; }

        internal void SetContent(View view)
        {
            if (Content != null) Content.OwnWindow = null;
            Content = view;
            if (view != null)
            {
                view.ParentGroup?.RemoveView(view);
                view.OwnWindow = this;
            }
        }

        /// <summary>The focused view, or (a new window) the first shown EditText or list, which then takes focus.</summary>
        internal View FocusedView(bool giveFirst)
        {
            if (Content == null) return null;
            var f = Content.Tree().FirstOrDefault(v => v.IsFocused && v.IsShown);
            if (f != null || !giveFirst) return f;
            f = Content.Tree().FirstOrDefault(v => v.Focusable && v.IsShown && (v is Android.Widget.EditText || v is Android.Widget.AbsListView));
            f?.RequestFocus();
            return f;
        }

        public void SetSoftInputMode(SoftInput mode) { }
        public void SetLayout(int width, int height) { }
        /// <summary>
        /// Always true here and accepted at any time; Android returns whether the feature is
        /// supported and throws once content has been added.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => true;
        public void SetBackgroundDrawable(Drawable drawable) { }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        internal LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }

        /// <summary>
        /// A new inflater is made on each call here; Android returns the context's own
        /// LayoutInflater service.
        /// </summary>
        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Inflater.Inflate(Context, resource);
            // When a root is given but not attached, Android still uses it for the new view's
            // layout parameters; here it is ignored.
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }
    }

    public interface IMenu
    {
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(int groupId, int itemId, int order, int titleRes);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        bool IsEnabled { get; }
        bool IsVisible { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(int title);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener);
    }

    public interface IMenuItemOnMenuItemClickListener
    {
        bool OnMenuItemClick(IMenuItem item);
    }

    public class MenuInflater : Java.Lang.Object
    {
        internal MenuInflater(Context context) { }

        public void Inflate(int menuRes, IMenu menu) => Inflater.InflateMenu(menuRes, (Menu)menu);
    }

    /// <summary>The one menu implementation (options, toolbar and popup menus).</summary>
    internal sealed class Menu : IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public IMenuItem Add(string title) => Add(0, 0, 0, title);
        public IMenuItem Add(int groupId, int itemId, int order, int titleRes) => Add(groupId, itemId, order, ResourceTable.Current.GetString(titleRes));

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            // The order argument is ignored, so items stay in the order they were added; Android
            // places menu items by their order value.
            var item = new MenuItem(itemId, groupId, title);
            Items.Add(item);
            return item;
        }

        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
        public IMenuItem GetItem(int index) => Items[index];
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int id, int groupId, string title) { ItemId = id; GroupId = groupId; TitleFormatted = title; }

        public int ItemId { get; }
        public int GroupId { get; }
        public string TitleFormatted { get; private set; }
        public bool IsEnabled { get; private set; } = true;
        public bool IsVisible { get; private set; } = true;
        public string Icon { get; private set; }
        public IMenuItemOnMenuItemClickListener Listener { get; private set; }

        public IMenuItem SetTitle(string title) { TitleFormatted = title; return this; }
        public IMenuItem SetTitle(int title) { TitleFormatted = ResourceTable.Current.GetString(title); return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetIcon(int iconRes) { Icon = ResourceTable.Current.Name(iconRes, "drawable"); return this; }
        internal void SetIconName(string name) => Icon = name;
        public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener l) { Listener = l; return this; }
        public override string ToString() => TitleFormatted;
    }
}

namespace Android.Views.InputMethods
{
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
    }

    /// <summary>There is no soft keyboard: every call is accepted and does nothing (a null view is fine).</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager() { }

        public bool ShowSoftInput(View view, ShowFlags flags) => view != null;
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => windowToken != null;
    }
}

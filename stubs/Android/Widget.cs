// Stand-in for Android: Android.Widget as plain C# objects (state and events, no drawing). Setting Text or Checked
// from code raises the same events as on a device; list views build their rows through the adapter's GetView.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        string text;

        Toast(string text) { this.text = text; }

        /// <summary>
        /// The context and duration are ignored; Android keeps the toast on screen for a short or
        /// long time according to the duration.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(ResourceTable.Current.GetString(resId));

        public void Show()
        {
            var host = DeviceHost.Current;
            if (host != null) host.Toast(text);
            else Console.WriteLine("Toast: " + text);
        }
    }

    internal sealed class TextKeyListener : Java.Lang.Object, IKeyListener
    {
        public static readonly TextKeyListener Instance = new TextKeyListener();
    }

    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public string Text
        {
            get => text;
            set => Replace(0, text.Length, value ?? "", 0);
        }

        public string Hint { get; set; }
        public float TextSize { get; set; } = 14;
        public GravityFlags Gravity { get; set; }
        public InputTypes InputType { get; set; }
        public virtual IKeyListener KeyListener { get; set; }
        /// <summary>
        /// Fixed at 20 pixels here; Android derives the line height from the font and text size.
        /// </summary>
        public int LineHeight => 20;
        public int LineCount => Math.Max(1, text.Split('\n').Length);
        internal bool SingleLine { get; set; }
        internal int Lines { get; set; }

        public void SetSingleLine(bool singleLine) => SingleLine = singleLine;
        public void SetSingleLine() => SingleLine = true;
        public void SetLines(int lines) => Lines = lines;
        /// <summary>
        /// SetHeight, SetWidth and SetTextColor do nothing here; on Android they set the view's
        /// size and its text color.
        /// </summary>
        public void SetHeight(int pixels) { }
        public void SetWidth(int pixels) { }
        public void SetTextColor(Color color) { }

        /// <summary>
        /// Only left 0 and right 400 are filled, and the baseline is a multiple of LineHeight;
        /// Android fills all four edges and the baseline from the text layout.
        /// </summary>
        public int GetLineBounds(int line, Rect bounds)
        {
            if (bounds != null)
            {
                bounds.Left = 0;
                bounds.Right = 400;
            }
            return (line + 1) * LineHeight;
        }

        /// <summary>Replaces <paramref name="count"/> characters at <paramref name="start"/>, raising the text events as Android does.</summary>
        internal void Replace(int start, int count, string insert, int cursorAfter)
        {
            var old = text;
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, start, count, insert.Length));
            text = old.Substring(0, start) + insert + old.Substring(start + count);
            OnTextReplaced(cursorAfter);
            Android.Host.DeviceHost.Current?.TextShown(this);
            TextChanged?.Invoke(this, new TextChangedEventArgs(text, start, count, insert.Length));
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new Editable(text)));
        }

        internal virtual void OnTextReplaced(int cursor) { }
    }

    public class EditText : TextView
    {
        int selStart, selEnd;

        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }

        IKeyListener keyListener = TextKeyListener.Instance;
        public override IKeyListener KeyListener { get => keyListener; set => keyListener = value; }
        internal override bool DefaultFocusable => true;

        public int SelectionStart => Math.Min(selStart, Text.Length);
        public int SelectionEnd => Math.Min(selEnd, Text.Length);

        public void SetSelection(int index) => SetSelection(index, index);

        public void SetSelection(int start, int stop)
        {
            // Android throws Java.Lang.IndexOutOfBoundsException for a selection past the text;
            // this stub throws a .NET IndexOutOfRangeException instead.
            if (start < 0 || start > Text.Length || stop < 0 || stop > Text.Length)
                throw new IndexOutOfRangeException($"setSpan ({start} ... {stop}) ends beyond length {Text.Length}");
            selStart = start;
            selEnd = stop;
        }

        // setText puts the cursor at the start, as on Android; typing moves it after the inserted text.
        internal override void OnTextReplaced(int cursor) => selStart = selEnd = cursor;

        bool Accepts(char c)
        {
            var cls = (int)InputType & 0xF;
            if (cls == (int)InputTypes.ClassNumber)
                return char.IsDigit(c) || ((InputType & InputTypes.NumberFlagDecimal) != 0 && (c == '.' || c == ',')) || ((InputType & InputTypes.NumberFlagSigned) != 0 && c == '-');
            if (cls == (int)InputTypes.ClassPhone) return char.IsDigit(c) || "+-*#() ".IndexOf(c) >= 0;
            return c >= ' ' || (c == '\n' && !SingleLine && (Lines > 1 || (InputType & InputTypes.TextFlagMultiLine) != 0));
        }

        void Insert(string s)
        {
            int a = SelectionStart, b = SelectionEnd;
            if (a > b) (a, b) = (b, a);
            Replace(a, b - a, s, a + s.Length);
        }

        internal override bool OnKeyEvent(KeyEvent e)
        {
            if (KeyListener == null || !Enabled) return false;
            if (e.Action == KeyEventActions.Multiple)
            {
                var s = new string((e.Characters ?? "").Where(Accepts).ToArray());
                if (s.Length == 0) return false;
                Insert(s);
                return true;
            }
            if (e.Action != KeyEventActions.Down) return false;
            if (e.KeyCode == Keycode.Del)
            {
                if (SelectionStart != SelectionEnd) { Insert(""); return true; }
                if (SelectionStart == 0) return false;
                int at = SelectionStart - 1;
                Replace(at, 1, "", at);
                return true;
            }
            char c = (char)e.UnicodeChar;
            if (c == 0 || !Accepts(c)) return false;
            Insert(c.ToString());
            return true;
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public abstract class CompoundButton : Button
    {
        bool isChecked, broadcasting;

        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        internal Action<CompoundButton> GroupHook { get; set; }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (value == isChecked) return;
                isChecked = value;
                if (broadcasting) return;
                broadcasting = true;
                try
                {
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                    GroupHook?.Invoke(this);
                }
                finally { broadcasting = false; }
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            // A disabled button returns false without toggling, and an enabled one returns true
            // even with no Click handler; Android's CompoundButton toggles and then returns what
            // View.performClick returned.
            if (!Enabled) return false;
            Toggle();
            base.PerformClick();
            return true;
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public override void Toggle()
        {
            if (!Checked) Checked = true;
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        internal string Image { get; set; }

        public void SetImageBitmap(Bitmap bm) => Image = bm == null ? null : $"bilde {bm.Width}x{bm.Height}";
        public void SetImageResource(int resId) => Image = ResourceTable.Current.Name(resId, "drawable");
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Orientation Orientation { get; set; }
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { }
        public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Does nothing here; Android lets the given column shrink to fit.
        /// </summary>
        public void SetColumnShrinkable(int columnIndex, bool isShrinkable) { }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }
        public TableRow(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RadioGroup : LinearLayout
    {
        RadioButton current;

        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public int CheckedRadioButtonId => current?.Id ?? -1;

        public void Check(int id)
        {
            var rb = Tree().OfType<RadioButton>().FirstOrDefault(r => r.Id == id);
            if (rb != null) rb.Checked = true;
        }

        public void ClearCheck()
        {
            var old = current;
            current = null;
            if (old != null) old.Checked = false;
        }

        internal override void OnChildAdded(View child)
        {
            if (!(child is RadioButton rb)) return;
            if (rb.Checked)
            {
                var old = current;
                current = rb;
                if (old != null) old.Checked = false;
            }
            rb.GroupHook = Changed;
        }

        // A child became checked: its own CheckedChange has run; now the previous one is unchecked (raising its event).
        void Changed(CompoundButton button)
        {
            if (!button.Checked || button == current) return;
            var old = current;
            current = (RadioButton)button;
            if (old != null) old.Checked = false;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(button.Id));
        }
    }

    public class DatePicker : FrameLayout
    {
        DateTime date = DateTime.Today;

        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>The picked date; the time of day is dropped, as the picker holds a date only.</summary>
        public DateTime DateTime
        {
            get => date;
            set => UpdateDate(value.Year, value.Month - 1, value.Day);
        }

        public void UpdateDate(int year, int month, int dayOfMonth) => date = new DateTime(year, month + 1, dayOfMonth);
    }

    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal event Action Changed;

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);

        public virtual void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        /// <summary>A Java object comes back as itself; anything else wrapped in Android.Runtime.JavaObject (public Instance).</summary>
        public override Java.Lang.Object GetItem(int position) => JavaObject.Wrap(this[position]);
    }

    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;

        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        internal abstract IAdapter RawAdapter { get; }
        List<View> rows;

        public int Count => RawAdapter?.Count ?? 0;
        /// <summary>
        /// Always 0 here, as nothing scrolls; on Android it is the position of the first row on
        /// screen.
        /// </summary>
        public virtual int FirstVisiblePosition => 0;
        public virtual int SelectedItemPosition { get; protected set; } = InvalidPosition;
        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? GetItemAtPosition(SelectedItemPosition) : null;

        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);
        public long GetItemIdAtPosition(int position) => RawAdapter?.GetItemId(position) ?? long.MinValue;
        public virtual void SetSelection(int position) => SelectedItemPosition = position;

        protected void AdapterChanged(IAdapter oldAdapter, IAdapter newAdapter)
        {
            if (oldAdapter is BaseAdapter o) o.Changed -= DataChanged;
            if (newAdapter is BaseAdapter n) n.Changed += DataChanged;
            rows = null;
        }

        internal virtual void DataChanged() => rows = null;

        /// <summary>The row views, built through the adapter's GetView (rebuilt after NotifyDataSetChanged).</summary>
        internal IReadOnlyList<View> Rows
        {
            get
            {
                if (rows != null && rows.Count == Count) return rows;
                var built = new List<View>();
                // Every row is built, each with a null convertView; Android builds only the rows
                // on screen and passes recycled views back in.
                for (int i = 0; i < Count; i++) built.Add(RawAdapter.GetView(i, null, this));
                return rows = built;
            }
        }

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            var h = ItemClick;
            h?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return h != null;
        }

    }

    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2,
    }

    public abstract class AbsListView : AdapterView
    {
        int checkedPosition = InvalidPosition;

        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        internal override bool DefaultFocusable => true;
        public ChoiceMode ChoiceMode { get; set; }
        public int CheckedItemPosition => ChoiceMode == ChoiceMode.Single ? checkedPosition : InvalidPosition;

        internal void ClearChoices() => checkedPosition = InvalidPosition;

        internal override void DataChanged()
        {
            base.DataChanged();
            if (checkedPosition >= Count) checkedPosition = InvalidPosition;
        }

        public override bool PerformItemClick(View view, int position, long id)
        {
            if (ChoiceMode == ChoiceMode.Single) checkedPosition = position;
            return base.PerformItemClick(view, position, id);
        }

        public override void SetSelection(int position) => SelectedItemPosition = position;
    }

    public class ListView : AbsListView
    {
        IListAdapter adapter;

        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public IListAdapter Adapter
        {
            get => adapter;
            set
            {
                AdapterChanged(adapter, value);
                adapter = value;
                ClearChoices();
            }
        }

        internal override IAdapter RawAdapter => adapter;
    }

    public abstract class AbsSpinner : AdapterView
    {
        ISpinnerAdapter adapter;

        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>Setting an adapter selects its first row, as on Android.</summary>
        public ISpinnerAdapter Adapter
        {
            get => adapter;
            set
            {
                AdapterChanged(adapter, value);
                adapter = value;
                SelectedItemPosition = Count > 0 ? 0 : InvalidPosition;
            }
        }

        internal override IAdapter RawAdapter => adapter;

        public override void SetSelection(int position)
        {
            if (position >= 0 && position < Count) SelectedItemPosition = position;
        }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Toolbar : ViewGroup
    {
        readonly Menu menu = new Menu();

        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }

        public interface IOnMenuItemClickListener
        {
            bool OnMenuItemClick(IMenuItem item);
        }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        IOnMenuItemClickListener listener;

        public string Title { get; set; }
        public string Subtitle { get; set; }
        public IMenu Menu => menu;
        internal Menu OwnMenu => menu;

        public void SetTitle(int resId) => Title = ResourceTable.Current.GetString(resId);
        public void SetSubtitle(int resId) => Subtitle = ResourceTable.Current.GetString(resId);
        public void InflateMenu(int resId) => Inflater.InflateMenu(resId, menu);
        public void SetOnMenuItemClickListener(IOnMenuItemClickListener l) => listener = l;

        internal bool RaiseMenuItemClick(IMenuItem item)
        {
            bool handled = listener?.OnMenuItemClick(item) ?? false;
            var h = MenuItemClick;
            if (h != null)
            {
                var args = new MenuItemClickEventArgs(true, item);
                h(this, args);
                handled |= args.Handled;
            }
            return handled;
        }
    }

    public class PopupMenu : Java.Lang.Object
    {
        readonly Menu menu = new Menu();
        /// <summary>
        /// The context is ignored, and Show and Dismiss do nothing when no host is present, whereas
        /// Android always shows the popup.
        /// </summary>
        public PopupMenu(Context context, View anchor) { Anchor = anchor; }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }

        public class DismissEventArgs : EventArgs
        {
            public DismissEventArgs(PopupMenu menu) { Menu = menu; }
            public PopupMenu Menu { get; }
        }

        public interface IOnMenuItemClickListener
        {
            bool OnMenuItemClick(IMenuItem item);
        }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public event EventHandler<DismissEventArgs> DismissEvent;

        IOnMenuItemClickListener listener;

        public IMenu Menu => menu;
        internal Menu OwnMenu => menu;
        internal View Anchor { get; }

        public void Inflate(int menuRes) => Inflater.InflateMenu(menuRes, menu);
        public void SetOnMenuItemClickListener(IOnMenuItemClickListener l) => listener = l;
        public void Show() => DeviceHost.Current?.ShowPopup(this);
        public void Dismiss() => DeviceHost.Current?.DismissPopup(this);

        internal void RaiseDismiss() => DismissEvent?.Invoke(this, new DismissEventArgs(this));

        internal bool RaiseMenuItemClick(IMenuItem item)
        {
            bool handled = listener?.OnMenuItemClick(item) ?? false;
            var h = MenuItemClick;
            if (h != null)
            {
                var args = new MenuItemClickEventArgs(true, item);
                h(this, args);
                handled |= args.Handled;
            }
            return handled;
        }
    }
}

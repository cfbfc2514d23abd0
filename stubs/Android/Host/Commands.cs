// Stand-in for Android: the console commands of the host and the text picture of the top window (plain C#).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    public sealed partial class DeviceHost
    {
        readonly object commandGate = new object();

        /// <summary>
        /// Runs one console command on the UI thread, waits until the looper is idle and returns the top window
        /// followed by the toasts, sounds and log errors that came since the last command.
        /// </summary>
        public string Execute(string commandLine)
        {
            lock (commandGate)
            {
                lock (outputGate) commandDepth++;
                var sb = new StringBuilder();
                try
                {
                    var line = (commandLine ?? "").Trim();
                    int sp = line.IndexOf(' ');
                    var cmd = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant();
                    var rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
                    string message = null;
                    switch (cmd)
                    {
                        case "":
                        case "screen":
                            break;
                        case "wait":
                            double.TryParse(rest.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds);
                            Thread.Sleep(TimeSpan.FromSeconds(Math.Max(0, seconds)));
                            break;
                        case "boot":
                            DeliverBootCompleted();
                            break;
                        default:
                            message = OnUi(() => Command(cmd, rest));
                            break;
                    }
                    if (!WaitIdle(TimeSpan.FromSeconds(60))) sb.AppendLine("(UI-tråden er fortsatt opptatt)");
                    if (message != null) sb.AppendLine(message);
                    else sb.Append(OnUi(Render));
                }
                finally
                {
                    lock (outputGate)
                    {
                        commandDepth--;
                        foreach (var p in pending) sb.AppendLine(p);
                        pending.Clear();
                    }
                }
                return sb.ToString();
            }
        }

        string OnUi(Func<string> f)
        {
            try { return Looper.Invoke(f); }
            catch (Exception e)
            {
                OnUiException(e);
                return null;
            }
        }

        string Command(string cmd, string rest)
        {
            var args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string Arg(int i) => i < args.Length ? args[i] : null;
            switch (cmd)
            {
                case "tap":
                    return Tap(Arg(0), Arg(1));
                case "press":
                    return Press(rest);
                case "type":
                {
                    var (view, error) = Find(Arg(0));
                    if (view == null) return error;
                    if (!view.RequestFocus()) return $"Visningen '{Arg(0)}' kan ikke få fokus";
                    var text = rest.Length > Arg(0).Length ? rest.Substring(Arg(0).Length + 1) : "";
                    foreach (var ch in text) TypeChar(ch);
                    return null;
                }
                case "key":
                {
                    var code = KeyFor(Arg(0));
                    if (code == null) return $"Ukjent tast '{Arg(0)}' (bruk 0-9, ., DEL, ENTER, BACK)";
                    Press(code.Value, '\0');
                    return null;
                }
                case "scan":
                    if (rest.Length == 0) return "Mangler strekkode";
                    DispatchKey(new KeyEvent(0, rest, 0, KeyEventFlags.None));
                    return null;
                case "menu":
                    return Menu(Arg(0));
                case "select":
                {
                    var (view, error) = Find(Arg(0));
                    if (view == null) return error;
                    if (!(view is AbsSpinner sp)) return $"'{Arg(0)}' er ingen nedtrekksliste";
                    if (!int.TryParse(Arg(1), out int row) || row < 0 || row >= sp.Count) return $"Ingen rad {Arg(1)} i '{Arg(0)}' ({sp.Count} rader)";
                    sp.SetSelection(row);
                    return null;
                }
                case "date":
                {
                    var (view, error) = Find(Arg(0));
                    if (view == null) return error;
                    if (!(view is DatePicker dp)) return $"'{Arg(0)}' er ingen datovelger";
                    if (!DateTime.TryParseExact(Arg(1), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)) return "Dato skrives åååå-mm-dd";
                    dp.UpdateDate(date.Year, date.Month - 1, date.Day);
                    return null;
                }
                default:
                    return $"Ukjent kommando '{cmd}' (screen, tap, press, type, key, scan, menu, select, date, wait, boot)";
            }
        }

        static Keycode? KeyFor(string key)
        {
            if (string.IsNullOrEmpty(key)) return null;
            if (key.Length == 1 && char.IsDigit(key[0])) return Keycode.Num0 + (key[0] - '0');
            if (key.Length == 1 && char.IsLetter(key[0]) && key[0] < 128) return Keycode.A + (char.ToUpperInvariant(key[0]) - 'A');
            return key.ToUpperInvariant() switch
            {
                "." => Keycode.Period,
                "," => Keycode.Comma,
                "DEL" => Keycode.Del,
                "ENTER" => Keycode.Enter,
                "BACK" => Keycode.Back,
                "SPACE" => Keycode.Space,
                "UP" => Keycode.DpadUp,
                "DOWN" => Keycode.DpadDown,
                "TAB" => Keycode.Tab,
                "MENU" => Keycode.Menu,
                _ => null,
            };
        }

        void Press(Keycode code, char ch)
        {
            DispatchKey(new KeyEvent(KeyEventActions.Down, code, ch));
            DispatchKey(new KeyEvent(KeyEventActions.Up, code, ch));
        }

        void TypeChar(char ch)
        {
            Keycode? code = null;
            if (ch >= '0' && ch <= '9') code = Keycode.Num0 + (ch - '0');
            else if (ch < 128 && char.IsLetter(ch)) code = Keycode.A + (char.ToUpperInvariant(ch) - 'A');
            else code = ch switch
            {
                '.' => Keycode.Period, ',' => Keycode.Comma, ' ' => Keycode.Space, '-' => Keycode.Minus,
                '+' => Keycode.Plus, '*' => Keycode.Star, '#' => Keycode.Pound, '\n' => Keycode.Enter,
                _ => (Keycode?)null,
            };
            // A character without a key of its own arrives as ACTION_MULTIPLE with that one character, as on Android.
            if (code == null) DispatchKey(new KeyEvent(0, ch.ToString(), 0, KeyEventFlags.SoftKeyboard));
            else Press(code.Value, ch);
        }

        View WindowContent(object window) => window switch
        {
            Dialog d => d.Window.Content,
            Activity a => a.Window.Content,
            _ => null,
        };

        /// <summary>A view of the top window by id name (or number); a shown one wins over a hidden one.</summary>
        (View View, string Error) Find(string idName)
        {
            if (string.IsNullOrEmpty(idName)) return (null, "Mangler id");
            var content = WindowContent(TopWindow);
            var matches = content?.Tree().Where(v => v.Id != -1 && (Resources.Name(v.Id) == idName || v.Id.ToString() == idName)).ToList() ?? new List<View>();
            var view = matches.FirstOrDefault(v => v.IsShown) ?? matches.FirstOrDefault();
            if (view == null) return (null, $"Ingen visning med id '{idName}'");
            if (!view.IsShown) return (null, $"Visningen '{idName}' er skjult");
            if (!view.Enabled) return (null, $"Visningen '{idName}' er deaktivert");
            return (view, null);
        }

        string Tap(string idName, string row)
        {
            var (view, error) = Find(idName);
            if (view == null) return error;
            ClosePopup();
            if (view is AdapterView list)
            {
                if (!int.TryParse(row, out int r) || r < 0 || r >= list.Count) return $"Ingen rad {row} i '{idName}' ({list.Count} rader); bruk tap {idName} <rad>";
                var rows = list.Rows;
                list.PerformItemClick(rows[r], r, list.GetItemIdAtPosition(r));
                return null;
            }
            // A Touch handler takes the touch (Xamarin's default Handled = true); an unfocused focusable view is focused by its first tap.
            if (view.RaiseTouch()) return null;
            if (view.Focusable && !view.IsFocused)
            {
                view.RequestFocus();
                return null;
            }
            view.PerformClick();
            return null;
        }

        string Press(string text)
        {
            if (text.Length == 0) return "Mangler knappetekst";
            var content = WindowContent(TopWindow);
            var button = content?.Tree().OfType<Button>().Where(b => !(b is CompoundButton) && b.IsShown)
                .FirstOrDefault(b => string.Equals(b.Text?.Trim(), text, StringComparison.OrdinalIgnoreCase));
            if (button == null) return $"Ingen knapp med teksten '{text}'";
            if (!button.Enabled) return $"Knappen '{text}' er deaktivert";
            ClosePopup();
            button.PerformClick();
            return null;
        }

        string Menu(string idName)
        {
            if (string.IsNullOrEmpty(idName)) return "Mangler menyvalg";
            bool Matches(Android.Views.MenuItem i) => i.IsVisible && (Resources.Name(i.ItemId) == idName || i.ItemId.ToString() == idName || string.Equals(i.TitleFormatted, idName, StringComparison.OrdinalIgnoreCase));
            if (popup != null)
            {
                var p = popup;
                var item = p.OwnMenu.Items.FirstOrDefault(Matches);
                if (item == null) return $"Ingen menyvalg '{idName}' i popup-menyen";
                if (!item.IsEnabled) return $"Menyvalget '{idName}' er deaktivert";
                if (!(item.Listener?.OnMenuItemClick(item) ?? false)) p.RaiseMenuItemClick(item);
                DismissPopup(p);
                return null;
            }
            var window = TopWindow;
            if (window is Activity a)
            {
                var item = a.OptionsMenu?.Items.FirstOrDefault(Matches);
                if (item != null)
                {
                    if (!item.IsEnabled) return $"Menyvalget '{idName}' er deaktivert";
                    if (item.Listener?.OnMenuItemClick(item) ?? false) return null;
                    if (!a.OnMenuItemSelected(0, item)) a.ActionBarIfAny?.Toolbar?.RaiseMenuItemClick(item);
                    return null;
                }
            }
            foreach (var tb in WindowContent(window)?.Tree().OfType<Toolbar>().Where(t => t.IsShown) ?? Enumerable.Empty<Toolbar>())
            {
                var item = tb.OwnMenu.Items.FirstOrDefault(Matches);
                if (item == null) continue;
                if (!item.IsEnabled) return $"Menyvalget '{idName}' er deaktivert";
                if (!(item.Listener?.OnMenuItemClick(item) ?? false)) tb.RaiseMenuItemClick(item);
                return null;
            }
            return $"Ingen menyvalg '{idName}'";
        }

        // ---- the picture of the top window ----

        string Render()
        {
            var sb = new StringBuilder();
            var top = TopActivity;
            if (top == null)
            {
                sb.AppendLine("== (ingen aktivitet) ==");
                return sb.ToString();
            }
            var window = TopWindow;
            var bar = top.ActionBarIfAny;
            if (window is Dialog d)
            {
                sb.Append("== Dialog");
                if (!string.IsNullOrEmpty(d.TitleText)) sb.Append(": ").Append(d.TitleText);
                sb.AppendLine($" (over {top.GetType().Name}) ==");
            }
            else
            {
                sb.Append("== ").Append(top.GetType().Name);
                var title = bar?.Title ?? LabelOf(top.GetType());
                if (!string.IsNullOrEmpty(title)) sb.Append(": ").Append(title);
                if (!string.IsNullOrEmpty(bar?.Subtitle)) sb.Append(" — ").Append(bar.Subtitle);
                sb.AppendLine(" ==");
                if (top.OptionsMenu != null && top.OptionsMenu.Items.Count > 0) sb.AppendLine("Meny: " + Items(top.OptionsMenu));
            }
            var content = WindowContent(window);
            if (content != null) RenderView(sb, content, 0, bar?.Toolbar);
            if (popup != null) sb.AppendLine("Popup-meny: " + Items(popup.OwnMenu));
            return sb.ToString();
        }

        string Items(Android.Views.Menu menu) => string.Join(" | ", menu.Items.Select(i =>
            $"[{Resources.Name(i.ItemId) ?? i.ItemId.ToString()}] {i.TitleFormatted}{(i.IsVisible ? "" : " (hidden)")}{(i.IsEnabled ? "" : " (disabled)")}"));

        void RenderView(StringBuilder sb, View v, int depth, Toolbar actionBarToolbar)
        {
            bool anonymousGroup = v is ViewGroup && !(v is AdapterView) && !(v is Toolbar) && !(v is DatePicker) && v.Id == -1 && v.Tag == null && !v.HasClickHandler;
            if (v.Visibility != ViewStates.Visible)
            {
                if (!anonymousGroup) sb.Append(' ', depth * 2).Append(Describe(v)).AppendLine(" [hidden]");
                return;
            }
            if (!anonymousGroup)
            {
                sb.Append(' ', depth * 2).Append(Describe(v));
                if (!v.Enabled) sb.Append(" [disabled]");
                if (v is CompoundButton cb && cb.Checked) sb.Append(" [checked]");
                if (v.IsFocused) sb.Append(" [focus]");
                sb.AppendLine();
                if (v is Toolbar tb && tb != actionBarToolbar && tb.OwnMenu.Items.Count > 0)
                    sb.Append(' ', depth * 2 + 2).AppendLine("Meny: " + Items(tb.OwnMenu));
                if (v is AdapterView list) RenderRows(sb, list, depth + 1);
            }
            if (v is ViewGroup g && !(v is AdapterView))
                foreach (var c in g.Children) RenderView(sb, c, anonymousGroup ? depth : depth + 1, actionBarToolbar);
        }

        string Describe(View v)
        {
            var sb = new StringBuilder(v.GetType().Name);
            if (v.Id != -1 && Resources.Name(v.Id) is string idName) sb.Append(" #").Append(idName);
            if (v.Tag != null) sb.Append(" tag=").Append(v.Tag);
            switch (v)
            {
                case EditText et:
                    sb.Append(" \"").Append(Flat(et.Text)).Append('"');
                    if (et.Text.Length == 0 && !string.IsNullOrEmpty(et.Hint)) sb.Append(" hint=\"").Append(Flat(et.Hint)).Append('"');
                    break;
                case TextView tv:
                    if (!string.IsNullOrEmpty(tv.Text)) sb.Append(" \"").Append(Flat(tv.Text)).Append('"');
                    break;
                case ImageView iv:
                    var image = iv.Image ?? v.Background?.Name;
                    if (image != null) sb.Append(" (").Append(image).Append(')');
                    break;
                case DatePicker dp:
                    sb.Append(' ').Append(dp.DateTime.ToString("yyyy-MM-dd"));
                    break;
                case Toolbar tb:
                    if (!string.IsNullOrEmpty(tb.Title)) sb.Append(" \"").Append(Flat(tb.Title)).Append('"');
                    break;
                default:
                    if (v is LinearLayout && v.Background?.Name != null && v.HasClickHandler) sb.Append(" (").Append(v.Background.Name).Append(')');
                    break;
            }
            if (v is AdapterView a) sb.Append($" ({a.Count} rader)");
            return sb.ToString();
        }

        void RenderRows(StringBuilder sb, AdapterView list, int depth)
        {
            var rows = list.Rows;
            int chosen = list is AbsListView alv ? alv.CheckedItemPosition : list.SelectedItemPosition;
            for (int i = 0; i < rows.Count; i++)
            {
                var texts = rows[i]?.Tree().OfType<TextView>().Where(t => t.IsShown && !string.IsNullOrEmpty(t.Text)).Select(t => Flat(t.Text)) ?? Enumerable.Empty<string>();
                sb.Append(' ', depth * 2).Append('[').Append(i).Append(']').Append(i == chosen ? " * " : " ").AppendLine(string.Join(" | ", texts));
            }
        }

        static string Flat(string s) => (s ?? "").Replace("\r", "").Replace("\n", "⏎");
    }
}

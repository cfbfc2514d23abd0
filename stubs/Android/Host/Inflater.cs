// Stand-in for Android: builds views from Resources/layout/<name>.xml and menus from Resources/menu/<name>.xml (plain C#).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    internal static class Inflater
    {
        static readonly ConcurrentDictionary<string, Type> types = new ConcurrentDictionary<string, Type>();
        static readonly ConcurrentDictionary<string, XDocument> documents = new ConcurrentDictionary<string, XDocument>();

        static XDocument Load(string file) => documents.GetOrAdd(file, f => XDocument.Load(f));

        public static View Inflate(Context context, int layoutId)
        {
            var table = ResourceTable.Current;
            var file = table.File("layout", layoutId)
                ?? throw new Resources.NotFoundException($"Resource ID #0x{layoutId:x} (layout {table.Name(layoutId, "layout") ?? "?"}) finnes ikke");
            return Build(context, Load(file).Root, table);
        }

        static View Build(Context context, XElement e, ResourceTable table)
        {
            var name = e.Name.LocalName;
            if (name == "include")
            {
                var layout = Attr(e, "layout") ?? "";
                var file = table.File("layout", layout.Substring(layout.IndexOf('/') + 1));
                if (file == null) throw new InvalidOperationException("Finner ikke " + layout);
                var included = Build(context, Load(file).Root, table);
                // Of the attributes on an include element, only id and visibility are carried over
                // here, while Android also applies the include's layout_* parameters to the
                // included root.
                new LayoutAttributes(e, table).ApplyInclude(included);
                return included;
            }
            if (name == "view") name = Attr(e, "class") ?? "View";
            var type = ResolveType(name);
            var attrs = new LayoutAttributes(e, table);
            var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            View view;
            try
            {
                view = ctor != null
                    ? (View)ctor.Invoke(new object[] { context, attrs })
                    : (View)Activator.CreateInstance(type, context);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
            if (ctor == null) attrs.ApplyTo(view);
            if (view is ViewGroup group)
            {
                foreach (var child in e.Elements())
                {
                    if (child.Name.LocalName == "requestFocus")
                    {
                        group.RequestFocus();
                        continue;
                    }
                    group.AddView(Build(context, child, table));
                }
                if (view is RadioGroup rg && Attr(e, "checkedButton") is string cb) rg.Check(table.IdFor(cb));
            }
            return view;
        }

        internal static string Attr(XElement e, string localName) =>
            (string)e.Attributes().FirstOrDefault(a => a.Name.LocalName == localName && a.Name.NamespaceName.EndsWith("/android"))
            ?? (string)e.Attributes().FirstOrDefault(a => a.Name.LocalName == localName);

        /// <summary>"LinearLayout" is Android.Widget.LinearLayout, "View" Android.Views.View; a dotted name is a project class (case ignored).</summary>
        static Type ResolveType(string name) => types.GetOrAdd(name, n =>
        {
            var own = typeof(View).Assembly;
            if (!n.Contains('.'))
                return own.GetType("Android.Widget." + n) ?? own.GetType("Android.Views." + n) ?? Unknown(n);
            var simple = n.Substring(n.LastIndexOf('.') + 1);
            if (n.StartsWith("android.", StringComparison.Ordinal) || n.StartsWith("androidx.", StringComparison.Ordinal))
            {
                var t = own.GetType("Android.Widget." + simple) ?? own.GetType("Android.Views." + simple);
                if (t != null) return t;
            }
            var app = DeviceHost.Current?.App;
            foreach (var asm in new[] { app }.Concat(AppDomain.CurrentDomain.GetAssemblies()).Where(a => a != null && !a.IsDynamic).Distinct())
            {
                Type[] all;
                try { all = asm.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { all = ex.Types.Where(x => x != null).ToArray(); }
                var t = all.FirstOrDefault(x => typeof(View).IsAssignableFrom(x) && string.Equals(x.FullName, n, StringComparison.OrdinalIgnoreCase));
                if (t != null) return t;
            }
            return Unknown(n);
        });

        static Type Unknown(string name)
        {
            Log.WriteLine(LogPriority.Warn, "LayoutInflater", "Ukjent element <" + name + ">, brukes som LinearLayout");
            // An unknown element becomes a LinearLayout with a warning in this stub, where
            // Android's inflater throws an InflateException.
            return typeof(LinearLayout);
        }

        public static void InflateMenu(int menuRes, Android.Views.Menu menu)
        {
            var table = ResourceTable.Current;
            var file = table.File("menu", menuRes)
                ?? throw new Resources.NotFoundException($"Resource ID #0x{menuRes:x} (menu {table.Name(menuRes, "menu") ?? "?"}) finnes ikke");
            foreach (var item in Load(file).Root.Descendants().Where(x => x.Name.LocalName == "item"))
            {
                var id = Attr(item, "id");
                int groupId = item.Parent?.Name.LocalName == "group" && Attr(item.Parent, "id") is string g ? table.IdFor(g) : 0;
                // Every item gets order 0 here, and attributes such as orderInCategory,
                // showAsAction and checkable are not read, unlike Android's menu inflater.
                var mi = menu.Add(groupId, id == null ? 0 : table.IdFor(id), 0, table.Text(Attr(item, "title")) ?? "");
                if (Attr(item, "enabled") == "false") mi.SetEnabled(false);
                if (Attr(item, "visible") == "false") mi.SetVisible(false);
                if (Attr(item, "icon") is string icon) ((Android.Views.MenuItem)mi).SetIconName(icon.Substring(icon.IndexOf('/') + 1));
            }
        }
    }

    /// <summary>The XML attributes of one layout element, applied by the View constructor.</summary>
    internal sealed class LayoutAttributes : Java.Lang.Object, IAttributeSet
    {
        readonly XElement element;
        readonly ResourceTable table;

        public LayoutAttributes(XElement element, ResourceTable table)
        {
            this.element = element;
            this.table = table;
        }

        string this[string name] => Inflater.Attr(element, name);

        public void ApplyInclude(View v)
        {
            if (this["id"] is string id) v.Id = table.IdFor(id);
            if (this["visibility"] is string vis) v.Visibility = Visibility(vis);
        }

        static ViewStates Visibility(string s) => s == "gone" ? ViewStates.Gone : s == "invisible" ? ViewStates.Invisible : ViewStates.Visible;

        public void ApplyTo(View v)
        {
            if (this["id"] is string id) v.Id = table.IdFor(id);
            if (this["tag"] is string tag) v.Tag = new JavaObject(table.Text(tag));
            if (this["visibility"] is string vis) v.Visibility = Visibility(vis);
            if (this["enabled"] == "false") v.Enabled = false;
            var f = this["focusable"];
            var fit = this["focusableInTouchMode"];
            if (f == "false" || fit == "false") v.Focusable = false;
            else if (f == "true" || fit == "true") v.Focusable = true;
            if (this["background"] is string bg && bg.StartsWith("@drawable/")) v.SetBackgroundResource(table.Id("drawable", bg.Substring(10)) ?? 0);
            if (v is TextView tv)
            {
                if (this["text"] is string text) tv.Text = table.Text(text);
                if (this["hint"] is string hint) tv.Hint = table.Text(hint);
                if (this["singleLine"] == "true" || this["maxLines"] == "1" || this["lines"] == "1") tv.SetSingleLine(true);
                // Here minLines is passed to SetLines, which fixes the height at that many lines,
                // while Android's minLines only sets a lower bound.
                if (int.TryParse(this["lines"] ?? this["minLines"], out int lines)) tv.SetLines(lines);
                if (this["inputType"] is string it) tv.InputType = InputType(it);
                if (this["editable"] == "false") tv.KeyListener = null;
            }
            if (v is CompoundButton cb && this["checked"] == "true") cb.Checked = true;
            if (v is AbsListView list)
                list.ChoiceMode = this["choiceMode"] switch { "singleChoice" => ChoiceMode.Single, "multipleChoice" => ChoiceMode.Multiple, _ => ChoiceMode.None };
            if (v is LinearLayout ll && this["orientation"] == "vertical") ll.Orientation = Orientation.Vertical;
            if (v is ImageView iv && this["src"] is string src) iv.Image = src.Substring(src.IndexOf('/') + 1);
            if (v is Toolbar tb)
            {
                if (this["title"] is string title) tb.Title = table.Text(title);
                if (this["subtitle"] is string sub) tb.Subtitle = table.Text(sub);
            }
        }

        static InputTypes InputType(string value)
        {
            InputTypes t = 0;
            foreach (var part in value.Split('|'))
                t |= part.Trim() switch
                {
                    "number" => InputTypes.ClassNumber,
                    "numberDecimal" => InputTypes.ClassNumber | InputTypes.NumberFlagDecimal,
                    "numberSigned" => InputTypes.ClassNumber | InputTypes.NumberFlagSigned,
                    "phone" => InputTypes.ClassPhone,
                    "textMultiLine" => InputTypes.ClassText | InputTypes.TextFlagMultiLine,
                    "none" => InputTypes.Null,
                    _ => InputTypes.ClassText,
                };
            return t;
        }
    }
}

// The stand-in's device part (no such class in Xamarin.Android): it inflates the app's layouts, keeps the
// activity stack, delivers taps, picks and typing, and prints the screen. Host and tests drive it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Runtime
{
    public static class Device
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static readonly List<Activity> stack = new List<Activity>();
        static Type resource;
        static Dictionary<string, string> strings;

        public static Activity Top => stack.LastOrDefault();

        // Starts the app's MainLauncher activity on an empty stack.
        public static void Launch(Assembly app)
        {
            stack.Clear();
            resource = app.GetTypes().Single(t => t.Name == "Resource" && !t.IsNested);
            strings = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "values", "Strings.xml")).Root
                .Elements("string").ToDictionary(s => (string)s.Attribute("name"), s => s.Value);
            Start(new Intent(null, app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)));
        }

        internal static void Start(Intent intent)
        {
            Activity activity = (Activity)Activator.CreateInstance(intent.Type);
            activity.Intent = intent;
            stack.Add(activity);
            activity.Create();
            // After layout a spinner with items reports its first item as selected.
            foreach (Spinner spinner in Walk(activity.ContentView).Select(v => v.View).OfType<Spinner>().Where(s => s.Adapter?.Count > 0).ToList())
            {
                spinner.Pick(0);
            }
        }

        /// <summary>
        /// Unlike Android, finishing only drops the activity from the stack. No OnPause, OnDestroy
        /// or OnResume runs, so the screen beneath is shown as it was left, not refreshed.
        /// </summary>
        internal static void Finish(Activity activity) => stack.Remove(activity);

        internal static string String(int id) => strings[Name("String", id)];

        static string Name(string kind, int id) => resource.GetNestedType(kind).GetFields().First(f => (int)f.GetValue(null) == id).Name;

        internal static View Inflate(int layout) => Build(XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", Name("Layout", layout) + ".axml")).Root);

        /// <summary>
        /// Unlike Android's inflater, this reads only android:id and android:text from the layout,
        /// so visibility, enabled state and other attributes keep their defaults. An element with
        /// no view type in the stubs throws NotSupportedException.
        /// </summary>
        static View Build(XElement element)
        {
            string name = element.Name.LocalName;
            Assembly stubs = typeof(View).Assembly;
            Type type = stubs.GetType(name) ?? new[] { "Android.Widget.", "Android.Webkit.", "Android.Views." }
                .Select(ns => stubs.GetType(ns + name)).FirstOrDefault(t => t != null) ?? throw new NotSupportedException("no view " + name);
            View view = (View)Activator.CreateInstance(type);
            string id = (string)element.Attribute(android + "id");
            if (id != null)
            {
                view.IdName = id.Substring(id.IndexOf('/') + 1);
                view.Id = (int)resource.GetNestedType("Id").GetField(view.IdName).GetValue(null);
            }
            string text = (string)element.Attribute(android + "text");
            if (text != null && view is TextView textView)
            {
                textView.Text = text.StartsWith("@string/") ? strings[text.Substring(8)] : text;
            }
            if (view is ViewGroup group)
            {
                group.Children.AddRange(element.Elements().Select(Build));
            }
            return view;
        }

        // Each view under view in layout order, with its depth and whether it or a layout around it is hidden.
        internal static IEnumerable<(View View, int Depth, bool Hidden)> Walk(View view, int depth = 0, bool hidden = false)
        {
            if (view == null) yield break;
            hidden |= view.Visibility != ViewStates.Visible;
            yield return (view, depth, hidden);
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children.SelectMany(c => Walk(c, depth + 1, hidden))) yield return child;
            }
        }

        // A step: ID taps that view, ID=N picks item N of a list or spinner, ID:TEXT types into an edit text,
        // back finishes the top activity. Throws ArgumentException when the step can't be done.
        public static void Step(string step)
        {
            if (step == "back")
            {
                Top?.Finish();
                return;
            }
            int at = step.IndexOfAny(new[] { '=', ':' });
            string name = at < 0 ? step : step.Substring(0, at);
            var (view, _, hidden) = Walk(Top?.ContentView).FirstOrDefault(v => v.View.IdName == name);
            if (view == null) throw new ArgumentException("no view " + name + " on this screen");
            if (hidden || !view.Enabled) throw new ArgumentException(name + " is " + (hidden ? "hidden" : "disabled"));
            if (at < 0)
            {
                view.PerformClick();
            }
            else if (step[at] == '=' && view is AdapterView list && int.TryParse(step.Substring(at + 1), out int position) && position >= 0 && position < (list.Adapter?.Count ?? 0))
            {
                list.Pick(position);
            }
            else if (step[at] == ':' && view is EditText edit)
            {
                edit.Text = step.Substring(at + 1);
            }
            else throw new ArgumentException("can't do " + step);
        }

        public static string Screen()
        {
            if (Top == null) return "(no activity)";
            var screen = new StringBuilder("== " + Top.GetType().Name + "\n");
            foreach (var (view, depth, hidden) in Walk(Top.ContentView))
            {
                screen.Append(new string(' ', depth * 2)).Append(view.GetType().Name)
                    .Append(view.IdName == null ? "" : " #" + view.IdName)
                    .Append(view.Enabled ? "" : " (disabled)")
                    .Append(hidden ? " (hidden)" : "")
                    .Append(view.Show()).Append('\n');
            }
            return screen.ToString();
        }
    }
}

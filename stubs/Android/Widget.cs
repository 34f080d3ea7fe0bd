// Stand-in for Android.Widget (Xamarin.Android): only the members that the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public string Text { get; set; } = "";
        public void SetTextColor(Color color) { } // colours are not drawn by this stand-in
        internal override string Show() => Text == "" ? "" : ": " + Text;
    }

    public class Button : TextView { }

    public class EditText : TextView { }

    public class LinearLayout : ViewGroup { }

    public class ScrollView : ViewGroup { }

    public abstract class BaseAdapter
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        internal abstract object Value(int position);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        internal override object Value(int position) => this[position];
    }

    public class ArrayAdapter<T> : BaseAdapter
    {
        readonly List<T> items = new List<T>();

        /// <summary>
        /// The context and resource id are ignored. Each row is a plain TextView of the item's
        /// ToString, not a view built from that layout as in Android.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId) { }
        public void Add(T item) => items.Add(item);
        public T GetItem(int position) => items[position];
        public override int Count => items.Count;
        public override long GetItemId(int position) => position;
        public override View GetView(int position, View convertView, ViewGroup parent) => new TextView { Text = items[position].ToString() };
        internal override object Value(int position) => items[position];
    }

    public abstract class AdapterView : ViewGroup
    {
        public class ItemClickEventArgs : EventArgs { public int Position { get; internal set; } }
        public class ItemSelectedEventArgs : EventArgs { public int Position { get; internal set; } }

        public BaseAdapter Adapter { get; set; }
        internal abstract void Pick(int position);
        // Each item as the adapter draws it: the texts of its views.
        internal IEnumerable<string> Rows() => Enumerable.Range(0, Adapter?.Count ?? 0)
            .Select(i => string.Join(" | ", Device.Walk(Adapter.GetView(i, null, this)).Select(v => v.View).OfType<TextView>().Select(t => t.Text)));
    }

    public class ListView : AdapterView
    {
        public event EventHandler<ItemClickEventArgs> ItemClick;
        internal override void Pick(int position) => ItemClick?.Invoke(this, new ItemClickEventArgs { Position = position });
        internal override string Show() => string.Concat(Rows().Select((row, i) => "\n    [" + i + "] " + row));
    }

    public class Spinner : AdapterView
    {
        int selected;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public object SelectedItem => Adapter?.Count > 0 ? Adapter.Value(selected) : null;

        /// <summary>
        /// Unlike Android, which reports no new selection when the same position is picked again,
        /// this raises ItemSelected on every pick.
        /// </summary>
        internal override void Pick(int position)
        {
            selected = position;
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs { Position = position });
        }
        internal override string Show() => ": " + string.Join(" | ", Rows().Select((row, i) => i == selected ? "[" + row + "]" : row));
    }
}

// Stand-in for Android.Views (Xamarin.Android): only the members that the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Runtime;

namespace Android.Views
{
    public enum ViewStates { Visible, Invisible, Gone }

    public class View
    {
        internal int Id;
        internal string IdName;
        public ViewStates Visibility { get; set; } = ViewStates.Visible;
        public bool Enabled { get; set; } = true;
        public event EventHandler Click;

        internal void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
        public void SetBackgroundColor(Color color) { } // colours are not drawn by this stand-in
        public T FindViewById<T>(int id) where T : View => (T)Device.Walk(this).Select(v => v.View).FirstOrDefault(v => v.Id == id);
        // What the printed screen shows of this view beside its type and id.
        internal virtual string Show() => "";
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();
    }

    public class LayoutInflater
    {
        public View Inflate(int resource, ViewGroup root) => Device.Inflate(resource);
    }
}

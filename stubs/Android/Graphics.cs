// Stand-in for Android.Graphics.Color (Xamarin.Android) and for the BarChart component: only the members that
// the app calls. A colour is kept by its name; a chart is printed as its bars.
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;

namespace Android.Graphics
{
    public readonly struct Color
    {
        readonly string name;
        Color(string name) => this.name = name;
        public override string ToString() => name;

        public static Color Orange => new Color("Orange");
        public static Color Green => new Color("Green");
        public static Color Red => new Color("Red");
        public static Color Black => new Color("Black");
        public static Color CornflowerBlue => new Color("CornflowerBlue");
    }
}

namespace BarChart
{
    public class BarModel
    {
        public float Value { get; set; }
        public string Legend { get; set; }
    }

    public class BarChartView : View
    {
        public Color BarColor { get; set; }
        public IEnumerable<BarModel> ItemsSource { get; set; }
        internal override string Show() => ": " + BarColor + " bars " + string.Join(", ", (ItemsSource ?? new BarModel[0]).Select(b => b.Legend + "=" + b.Value));
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}

// Stand-in for Android.Webkit (Xamarin.Android): only the members that the app calls. It renders no HTML
// and runs no script: it keeps the last page loaded, and the printed screen shows that page's text.
using System.Net;
using System.Text.RegularExpressions;
using Android.Views;

namespace Android.Webkit
{
    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebView : View
    {
        string page = "";
        public WebSettings Settings { get; } = new WebSettings();

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => page = data;

        internal override string Show()
        {
            string text = Regex.Replace(page, "<script.*?</script>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", " "));
            return ": " + Regex.Replace(text, @"\s+", " ").Trim();
        }
    }
}

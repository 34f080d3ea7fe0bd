/*
 * Shows the static full-version information screen from its layout resource, with no logic of its
 * own.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace GateComputerScience
{
    [Activity(Label = "AboutFullVersionActivity")]
    public class AboutFullVersionActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.AboutFullVersion);
            // Hides the action bar, so only the layout's own content shows.
            this.ActionBar.Hide();
        }
    }
}

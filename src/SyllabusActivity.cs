/*
 * Displays the syllabus, which lives entirely in the Syllabus layout resource; the activity only
 * inflates it and hides the action bar, adding no further logic.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace GateComputerScience
{
    [Activity(Label = "SyllabusActivity")]
    public class SyllabusActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Syllabus);
            this.ActionBar.Hide();
        }
    }
}

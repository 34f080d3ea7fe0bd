/*
 * Start screen: wires each of its buttons to open one screen, so every tap starts a new activity
 * on top of this one. The practice buttons reach the same two select screens as the prepare
 * buttons and differ from them only by an extra on the intent.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace GateComputerScience
{
    /// <summary>
    /// Start screen: one button for each screen of the app.
    /// </summary>
    [Activity(Label = "GateComputerScience", MainLauncher = true)]
    public class MainActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Main);
            this.ActionBar.Hide();

            Open(Resource.Id.btnPrepareSubject, typeof(PrepareSelectSubjectActivity));
            Open(Resource.Id.btnPrepareYear, typeof(PrepareSelectYearActivity));
            // Practice picks from the same select screens; the "Practice" extra makes them open the
            // Questions screens instead.
            Open(Resource.Id.btnPracticeSubject, typeof(PrepareSelectSubjectActivity), true);
            Open(Resource.Id.btnPracticeYear, typeof(PrepareSelectYearActivity), true);
            Open(Resource.Id.btnStatisticsSubject, typeof(StatisticsSelectSubjectActivity));
            Open(Resource.Id.btnStatisticsYear, typeof(StatisticsSelectYearActivity));
            Open(Resource.Id.btnProgress, typeof(ProgressActivity));
            Open(Resource.Id.btnMarked, typeof(MarkedQuestionsActivity));
            Open(Resource.Id.btnSyllabus, typeof(SyllabusActivity));
            Open(Resource.Id.btnAboutFullVersion, typeof(AboutFullVersionActivity));
        }

        /// <summary>
        /// Adds a Click handler that builds a fresh Intent on each tap, so an extra set for one tap
        /// never carries over to the next. Practice defaults to false, which sends no extra at all.
        /// </summary>
        private void Open(int buttonId, Type activity, bool practice = false)
        {
            FindViewById<Button>(buttonId).Click += delegate
            {
                Intent intent = new Intent(this, activity);
                if (practice)
                {
                    // The extra's value is the string "true", not a boolean.
                    intent.PutExtra("Practice", "true");
                }
                StartActivity(intent);
            };
        }
    }
}

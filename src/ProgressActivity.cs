/*
 * Shows question-bank progress as a small HTML page and lets the user clear it. OnCreate runs
 * count queries through one DatabaseInteraction, builds a percentage from two of the counts, and
 * loads the assembled text into a WebView. The reset button clears the attempt and answer columns
 * of every question. It then finishes and restarts this activity with its original intent, so the
 * counts are queried again.
 */
using System;
using System.Data;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Graphics;
using Android.Content.Res;

namespace GateComputerScience
{
    [Activity(Label = "ProgressActivity")]
    public class ProgressActivity : Activity
    {
         string header = "<html><body>", footer = "</body></html>";
        Button btnAQ, btnReset;
        WebView dispProgress;
        DatabaseInteraction obj;
        string Progress;
        Intent startIntent;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Progress);
            this.ActionBar.Hide();

            //Initializing
            btnAQ = FindViewById<Button>(Resource.Id.attemptedQues);
            btnReset = FindViewById<Button>(Resource.Id.resetProgress);
            dispProgress = FindViewById<WebView>(Resource.Id.displayProgress);
            btnAQ.Visibility = ViewStates.Gone;
            Progress = "";
            // Kept so the reset handler can relaunch this screen exactly as it was started.
            startIntent = this.Intent;

            //Get Progress
            obj = new DatabaseInteraction();
            String totalQues = obj.ExecScalar("select count(*) from questions");
            // A row counts only if its q_attempted differs from the text 'NULL', which is the
            // value the reset writes.
            String totalAttempt = obj.ExecScalar("select count(*) from questions where q_attempted<>'NULL'");
            String totalCorrect = obj.ExecScalar("select count(*) from questions where q_anscorrect='YES'");
            // Convert.ToInt16 rounds half to even, so 45 attempted out of 120 gives 37.5, shown as
            // 38. With zero questions the division gives NaN and the conversion throws.
            String totalPercent = Convert.ToInt16((Convert.ToDouble(totalAttempt) / Convert.ToDouble(totalQues)) * 100)+"";
            String totalInCorrect = obj.ExecScalar("select count(*) from questions where q_anscorrect='NO'");
            Progress += "Total No. of Questions: <b>" + totalQues + "</b><br>";
            Progress += "Attempted Questions:<b>" + totalAttempt + "</b><br>";
            Progress += "% completed:<b>" + totalPercent + "</b><br>";
            Progress += "No. of Questions Correctly Answered: <b>" + totalCorrect + "</b><br>";
            Progress += "No. of Questions Answered incorrect: <b>" + totalInCorrect + "</b><br>";


            // The counts are built into an HTML fragment so the bold tags render in the WebView.
            // LoadDataWithBaseURL takes the page as it is, so the bare % in it needs no escaping.
            dispProgress.LoadDataWithBaseURL(null, header + Progress + footer, "text/html", "UTF-8", null);

            btnReset.Click += delegate
            {
                // There is no where clause, so every question is reset.
                obj.InsertUpdateDelete("update questions set q_attempted='NULL',q_anscorrect='NULL'");
                Finish();
                StartActivity(startIntent);
            };

        }
    }
}

/*
 * Lists the subjects that have questions, each with its question count, and opens a per-subject
 * screen when one is tapped. OnCreate queries the database once, copies each row into a Subject in
 * subList, and hands that same list to the adapter. The click handler then indexes subList by the
 * tapped position, which works because the list and the adapter share one order. The screen that
 * opens depends on whether this activity was started with a "Practice" extra.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace GateComputerScience
{
    [Activity(Label = "PrepareSelectSubjectActivity")]
    public class PrepareSelectSubjectActivity : Activity
    {
        ListView subListView;
        TextView title;
        List<Subject> subList;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.prepareSelectSubjectLayout);
            this.ActionBar.Hide();
            //Initializing
            title = FindViewById<TextView>(Resource.Id.title);
            subListView = FindViewById<ListView>(Resource.Id.subListView);
            subList = new List<Subject>();

            //Setting Activity Title
            title.Text = "Select Subject";

            //Get Subject Names
            DatabaseInteraction db = new DatabaseInteraction();
            // The inner join drops subjects with no question rows, count(q_marks) counts only
            // non-null marks, and the busiest subjects come first.
            string DbStr = "select sub_short_form,sub_name,count(q_marks) from subject s,questions q where s.sub_id=q.sub_id group by sub_name order by count(q_marks) desc";
            DataSet ds = db.GetData(DbStr);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                subList.Add(new Subject
                {
                    short_form = row[0].ToString(),
                    subject_name = row[1].ToString(),
                    count = row[2].ToString()
                });
            }

            //Setting Adapter for ListView
            SubjectListViewAdapter adapter = new SubjectListViewAdapter(this, subList);
            subListView.Adapter = adapter;
            subListView.ItemClick += SubListView_ItemClick;

        }

        private void SubListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // With no "Practice" extra on the starting intent, this opens
            // PrepareSubjectWiseActivity; any value, even an empty one, opens
            // QuestionsSubjectWiseActivity.
            Intent i = new Intent(this, Intent.GetStringExtra("Practice") == null ? typeof(PrepareSubjectWiseActivity) : typeof(QuestionsSubjectWiseActivity));
            i.PutExtra("SubjectName", subList[e.Position].subject_name);
            StartActivity(i);
        }
    }
}

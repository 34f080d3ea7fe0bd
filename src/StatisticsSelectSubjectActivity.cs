/*
 * Lists subjects with their short form, name and number of questions, most questions first.
 * Tapping one opens the subject-wise statistics screen and passes the subject's name as
 * "SubjectName".
 */
namespace GateComputerScience
{
    using Android.App;
    using Android.OS;
    using Android.Widget;
    using System.Collections.Generic;
    using System.Data;
    using Android.Content;

    [Activity(Label = "StatisticsSelectSubjectActivity")]
    public class StatisticsSelectSubjectActivity : Activity
    {
        ListView subListView;
        TextView title;
        List<Subject> subList;
        protected override void OnCreate(
            Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.prepareSelectSubjectLayout);
            ActionBar.Hide();
            title = FindViewById<TextView>(Resource.Id.title);
            subListView = FindViewById<ListView>(Resource.Id.subListView);
            subList = new List<Subject>();
            title.Text = "Select Subject";
            DatabaseInteraction obj = new DatabaseInteraction();
            // count(q_marks) counts the questions per subject that have a non-null marks value.
            // Grouping by sub_name and ordering descending puts the subject with the most
            // questions first.
            string query = "select sub_short_form,sub_name,count(q_marks) from subject s,questions q where s.sub_id=q.sub_id group by sub_name order by count(q_marks) desc";
            DataSet ds = obj.GetData(query);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                subList.Add(new Subject
                {
                    short_form = row[0].ToString(),
                    subject_name = row[1].ToString(),
                    count = row[2].ToString()
                });
            }
            SubjectListViewAdapter adapter = new SubjectListViewAdapter(this, subList);
            subListView.Adapter = adapter;
            subListView.ItemClick += SubListView_ItemClick;
        }
        /// <summary>
        /// The adapter was built from subList in the same order, so e.Position indexes it directly.
        /// </summary>
        private void SubListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Intent intent = new Intent(this, typeof(StatisticsSubjectWiseActivity));
            //"SubjectName" in the intent contains the subject selected from listview
            intent.PutExtra("SubjectName", subList[e.Position].subject_name);
            StartActivity(intent);
        }
    }
}
